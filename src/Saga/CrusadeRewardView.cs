/*
 * Rebuilds a list of reward rows from a map of id to amount, adding one row per nonzero amount.
 * Each row is copied from the rewardItem template into contents. Key 1 and the expedition medal id
 * are drawn with a token prefab and just an amount; any other key gets an item icon and its
 * localized name.
 */
using System.Collections.Generic;
using Saga;
using UnityEngine;
using UnityEngine.UI;

namespace Saga
{
    //報酬受け取り
    public class CrusadeRewardView : MonoBehaviour
    {
        public Text title;
        public GameObject rewardItem;
        public GameObject contents;

        void Start()
        {
        }

        public void UpdateParam(Dictionary<int, int> _dic)
        {
            foreach (Transform child in contents.transform)
            {
                Destroy(child.gameObject); //オブジェクトの削除
            }
            // Destroy only takes effect at the end of the frame, so the children are also detached
            // at once to keep new rows from sharing the container with old ones.
            contents.transform.DetachChildren();

            foreach (KeyValuePair<int, int> pair in _dic)
            {
                int key = pair.Key;
                int num = pair.Value;
                if (num == 0)
                {
                    continue;
                }
                var item = Instantiate(rewardItem).transform as RectTransform;
                item.SetParent(contents.transform, false);
                // The copy is activated here, so the template itself can stay inactive in the
                // scene.
                item.gameObject.SetActive(true);


                GameObject targetObj = null;
                Text text = item.transform.Find("Text").gameObject.GetComponent<Text>();

                //マナ
                MedalData medalData = GameManager.Instance.master.ShopMaster.Data.GetMedalDataByName("TOKEN_ID_EXPEDITION_MEDAL");

                if (key == 1 || key == medalData.medalId)
                {
                    targetObj = (GameObject)Instantiate(Resources.Load(Token.GetResourcePath(key)));

                    text.text = "  x " + num.ToString();
                }
                else
                {
                    Item reward = Item.Create(key, num);

                    ItemIcon icon = ItemHelper.CreateIcon(reward, ItemIcon.DefineParts.NONE, false);
                    icon.ChangeScale(new Vector3(0.7f, 0.7f, 0.7f));
                    targetObj = icon.gameObject;

                    // The name is looked up as "name_" plus the id in the "item" table.
                    text.text = I18n.Instance.t("name_" + key, "item") + "  x " + num.ToString();


                }

                targetObj.transform.SetParent(item, false);
                targetObj.transform.localPosition = new Vector3(116, -51, 0);
            }


        }

    }
}
