/*
 * Shows a chest's mana and coin amounts, hiding each amount's text and image when that amount is
 * zero.
 */
using Saga;
using UnityEngine;
using UnityEngine.UI;

namespace Saga
{
    //宝箱情報
    public class CrusadeTresureInfo : MonoBehaviour
    {
        public Text manaText;
        public Image manaImage;
        public Text coinText;
        public Image coinImage;

        void Start()
        {
        }

        public void UpdateParam(int _mana, int _coin)
        {
            manaText.text = _mana.ToString();
            manaText.gameObject.SetActive(_mana != 0);
            manaImage.gameObject.SetActive(_mana != 0);
            coinText.text = _coin.ToString();
            coinText.gameObject.SetActive(_coin != 0);
            coinImage.gameObject.SetActive(_coin != 0);
        }
    }
}
