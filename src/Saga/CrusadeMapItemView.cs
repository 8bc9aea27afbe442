/*
 * A clickable map symbol, either an enemy or a treasure chest, that reports its battle index to
 * listeners when tapped. Create clones a prefab chosen from the battle's master data,
 * CrusadeUIView then adds a listener to notify, and UpdateParam sets the position, the tint and
 * the single click action from the battle's status and defeat flag. Each click handler passes the
 * stored index to one ICrusadeItemListener method through the NotifyHandler. UpdateParam must run
 * before any click, because it is what sets index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Saga
{
    public class CrusadeMapItemView : MonoBehaviour
    {

        /// <summary>
        /// Battle number copied from the battle in UpdateParam, and sent to listeners on click; it
        /// stays 0 until UpdateParam has run.
        /// </summary>
        private int index;

        /// <summary>
        /// CrusadeUIView adds its listener here once, when it creates the item.
        /// </summary>
        public NotifyHandler notify = new NotifyHandler();
        /// <summary>
        /// The one handler currently on the button, kept so the next UpdateParam can remove exactly
        /// that handler.
        /// </summary>
        private UnityAction call = null;
        void Start()
        {

        }


        /// <summary>
        /// The prefab path depends on the battle master, so master must be set before creating.
        /// </summary>
        public static CrusadeMapItemView Create(bool _isTresure, CrusadeModel.CrusadeBattle _battleParam)
        {
            // GetComponent returns null if the loaded prefab has no CrusadeMapItemView on its
            // root.
            var resource = Instantiate(Resources.Load<GameObject>(GetItemPath(_isTresure, _battleParam)));
            return resource.GetComponent<CrusadeMapItemView>();
        }

        public void OnDestroy()
        {
            // The handler is nulled so any notify after destroy throws rather than reaching
            // listeners.
            notify.Dispose();
            notify = null;
        }

        /// <summary>
        /// An enemy symbol loads the prefab named after symbolId, e.g. symbolId 3 gives
        /// Crusade/CrusadeEnemy3. A chest casts tresureId to ItemType to pick one of three chest
        /// prefabs, and any other tresureId keeps the enemy path.
        /// </summary>
        static string GetItemPath(bool _isTresure, CrusadeModel.CrusadeBattle _battleParam)
        {
            string path = "Crusade/CrusadeEnemy" + _battleParam.master.symbolId;
            if (_isTresure)
            {
                switch ((CrusadeModel.ItemType)_battleParam.master.tresureId)
                {
                    case CrusadeModel.ItemType.TRESURE_GOLD:
                        path = "Crusade/CrusadeTresureGOLD";
                        break;
                    case CrusadeModel.ItemType.TRESURE_NORMAL:
                        path = "Crusade/CrusadeTresureNormal";
                        break;
                    case CrusadeModel.ItemType.TRESURE_PURPLE:
                        path = "Crusade/CrusadeTresurePurple";
                        break;
                    default:
                        break;
                }
            }

            return path;
        }

        public void UpdateParam(bool _isTresure, bool _isReward, CrusadeModel.CrusadeBattle _battleParam)
        {
            // Listeners receive this number and pass it to GetCrusadeBattle, so it must match the
            // model's battle numbering.
            index = _battleParam.index;

            // The prefab must carry both an Image and a Button on the same object.
            Image image = GetComponent<Image>();
            CrusadeMaster master = _battleParam.master;

            Button button = GetComponent<Button>();

            // Items are updated repeatedly, so the previous colour and handler are reset first,
            // keeping only one click action.
            image.color = Color.white;
            if (call != null)
            {
                button.onClick.RemoveListener(call);
                call = null;
            }

            if (_isTresure)
            {
                //宝箱
                name = "tresure_" + index;
                transform.localPosition = master.tresureBoxPos;
                // Chests of battles before progress are marked DISABLE by the view and stay black
                // with no action.
                if (_battleParam.status == CrusadeModel.Status.DISABLE)
                {
                    image.color = Color.black;
                }
                else if (_battleParam.status == CrusadeModel.Status.UNREACHED || !_battleParam.isDefeat)
                {
                    // A chest that is not yet reached, or whose battle is not yet won, only opens
                    // its reward preview.
                    call = OnTresureInfo;
                    image.color = Color.gray;
                }
                else if (_battleParam.isDefeat)
                {
                    // A reachable chest of a won battle claims the reward, which CrusadeMain
                    // requests with this index as the progress value.
                    call = OnTresure;
                }
            }
            else
            {
                //シンボル
                name = "enemy_" + index;
                transform.localPosition = master.symbolPos;
                // A defeated enemy stays clickable to view, but CrusadeEnemyView disables its
                // battle button.
                if (_battleParam.isDefeat)
                {
                    image.color = Color.black;
                    call = OnEnemy;
                }
                else if (_battleParam.status == CrusadeModel.Status.UNREACHED)
                {
                    // An unreached enemy that is not defeated gets no click action.
                    image.color = Color.gray;
                }
                else
                {
                    // A reached enemy that is not yet defeated opens its info popup, from which
                    // the battle starts.
                    call = OnEnemy;
                }
            }

            if (call != null)
            {
                button.onClick.AddListener(call);
            }
        }

        public void OnEnemy()
        {
            // CrusadeMain answers by opening the enemy popup for this battle.
            notify.Notify<CrusadeMapItemView.ICrusadeItemListener>((CrusadeMapItemView.ICrusadeItemListener _listener) =>
            {
                _listener.ShowEnemyInfo(index);
            });
        }

        public void OnTresure()
        {
            notify.Notify<CrusadeMapItemView.ICrusadeItemListener>((CrusadeMapItemView.ICrusadeItemListener _listener) =>
            {
                _listener.ShowGetReward(index);
            });
        }



        /// <summary>
        /// Shows the mana and token amounts of this battle's chest without claiming them.
        /// </summary>
        public void OnTresureInfo()
        {
            notify.Notify<CrusadeMapItemView.ICrusadeItemListener>((CrusadeMapItemView.ICrusadeItemListener _listener) =>
            {
                _listener.ShowTresureInfo(index);
            });
        }



        /// <summary>
        /// CrusadeMain implements this; each method receives the battle number of the tapped item.
        /// </summary>
        public interface ICrusadeItemListener : NotifyHandler.INotifyListener
        {
            void ShowEnemyInfo(int _index);
            void ShowGetReward(int _index);
            void ShowTresureInfo(int _index);
        }
    }
}
