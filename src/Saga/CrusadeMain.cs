/*
 * Drives the crusade screen. On start it loads two text tables, asks the game server for the
 * crusade state (request 1101), loads the background sprite and the crusade master asset, links
 * each battle slot to its master entry, then finds the UI view and fades in. Replies to 1101, 1102
 * and 1105 arrive through the PacketDispatch handlers, which write into the shared CrusadeModel
 * and refresh the view. The isLoaded flag is shared between the coroutine and these handlers to
 * signal that an awaited load has finished. Reward claims and restarts show a loading overlay that
 * is hidden on the successful reply path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Saga;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

namespace Saga
{
    //遠征
    public class CrusadeMain : SceneMainBase, NotifyHandler.INotifyListener, CrusadeMapItemView.ICrusadeItemListener
    {
        private CrusadeModel model;
        private CrusadeUIView view;

        //背景
        [SerializeField]
        private Image background;

        /// <summary>
        /// Used as a one-shot signal twice. The 1101 reply handler sets it first; Initialize then
        /// clears it and the master asset callback sets it again.
        /// </summary>
        bool isLoaded = false;//ロード完了

        /// <summary>Tutorial alias.</summary>
        public override string GetTutorialName()
        {
            return "crusade";
        }

        //-----------初期化-------------------

        protected override void Start()
        {
            base.Start();
            // The coroutine is started by name, so the string must match the method name
            // "Initialize".
            StartCoroutine("Initialize");
        }

        /// <summary>
        /// Waits for both text tables, then for the first 1101 reply (which sets isLoaded true),
        /// then for the background and the master asset, before building the view.
        /// </summary>
        IEnumerator Initialize()
        {
            I18n.Instance.Load("item");
            I18n.Instance.Load("crusade");
            // Waits one frame at a time until both the "item" and "crusade" tables report loaded,
            // since later UI text looks up keys in both.
            while (!I18n.Instance.IsLoaded("item") || !I18n.Instance.IsLoaded("crusade"))
            {
                yield return null;
            }

            // The model must exist before the 1101 request goes out, because its reply handler
            // writes straight into it.
            model = new CrusadeModel();

            //遠征情報取得
            GetCrusadeProgressAll();
            // ReceivedCrusadeProgressAll sets isLoaded true once the reply has arrived.
            while (!isLoaded)
            {
                yield return null;
            }

            //背景
            var isBackgroundLoaded = false;
            var bgPath = "Additional/Images/Backgrounds/crusade_bg";
            Singleton<ResourceManager>.Instance.GetAssetBundle(bgPath, AssetType.SPRITE, false, (_res) =>
            {
                if (background != null)
                {
                    background.sprite = Singleton<ResourceManager>.Instance.Fetch<Sprite>(bgPath);
                    background.color = new Color(1, 1, 1, 1);
                }
                isBackgroundLoaded = true;
            });
            // Cleared after the background request is issued so the same flag can signal the
            // master asset callback. The background has its own flag.
            isLoaded = false;

            //遠征マスター
            CrusadeScriptableObject masters = null;
            // The loaded asset is copied into a new object, and isLoaded turns true only inside
            // this callback.
            Singleton<ResourceManager>.Instance.GetAssetBundle("Additional/Masters/Crusade/crusade_00000", AssetType.COMMON, true, (_res) =>
            {
                masters = new CrusadeScriptableObject(_res as CrusadeScriptableObject);
                isLoaded = true;
            });
            while (!isLoaded)
            {
                yield return null;
            }

            while (!isBackgroundLoaded)
            {
                yield return null;
            }

            // Slots run from 1 to 10, the model's fixed count, and slot i takes master entry i-1.
            // The master list therefore needs at least ten entries, and a null entry leaves that
            // battle without a master.
            for (int i = 1; i <= model.CrusadeBattleCount(); i++)
            {
                CrusadeMaster master = masters.objects[i - 1];
                if (master == null) continue;
                CrusadeModel.CrusadeBattle crusadeBattle = model.GetCrusadeBattle(i);
                if (crusadeBattle != null)
                {
                    crusadeBattle.master = master;
                }
            }

            view = null;
            // Polls each frame until an object named UIRoot carrying a CrusadeUIView exists. The
            // loop still yields once more after finding it.
            while (view == null)
            {
                GameObject uiRoot = GameObject.Find("UIRoot");
                if (uiRoot != null)
                {
                    view = uiRoot.GetComponent<CrusadeUIView>();
                }
                yield return null;
            }
            view.SetModel(model);
            view.UpdateStatus(this);
            view.UpdateScrollSize();

            LoadingManager.Instance.FadeIn(0.2f, false);
        }

        public override void Dispose()
        {
            model.Dispose();

            base.Dispose();
        }

        /// <summary>Press BackButton process</summary>
        public override void PressBackButton()
        {
            base.PressBackButton();
        }

        /// <summary>
        /// Requests the crusade state in mode 0 with 30 as the packet's retry count. The reply goes
        /// to ReceivedCrusadeProgressAll.
        /// </summary>
        public void GetCrusadeProgressAll()
        {
            var query = new Dictionary<string, object>() { {"mode", 0} };
            int tryCount = 30;
            Network.Instance.GameServer.Send2(PacketMessage.Create(1101, query, tryCount));
        }
        //------------遠征全体情報--------------------------
        [PacketDispatch(1101)]
        public PacketResult ReceivedCrusadeProgressAll(IMessage _msg)
        {
            // On a failed reply the scene goes back home and the failure is returned for a popup,
            // leaving isLoaded false.
            if (!_msg.IsStateOK)
            {

                // ロビーへ遷移
                SceneManager.Instance.LoadScene(SceneManager.SceneId.HOME, null);
                return PacketResult.POPUP_FAILURE;
            }

            var json = _msg.MessageData["json_progress"].ToString();
            JSONNode node = JSON.Parse(json);
            model.UpdateParameter(node);

            json = _msg.MessageData["json_cached_characters"].ToString();
            node = JSON.Parse(json);

            List<string> keys = node.AsObject.GetKeys();

            // Each owned character takes damage and skill_point from the cached entry under its
            // id. A character missing from the cache is reset to 0 damage and 0 skill points.
            foreach (var charaDic in GameManager.Instance.charactersHolder.Gets())
            {
                Character chara = charaDic.Value;
                var ID = chara.characterId.ToString();
                int damage = 0;
                int skillPoint = 0;

                if (keys.Contains(ID))
                {

                    damage = node[ID]["damage"].AsInt;
                    skillPoint = node[ID]["skill_point"].AsInt;
                }
                chara.UpdateByServerParameters(new Dictionary<string, object>() { 
                   {"damage", damage},
                   {"skill_point", skillPoint},
                });


            }

            // view is still null during the first load, so this refresh only affects later
            // replies. Initialize calls UpdateStatus itself once the view is found.
            if (view != null)
                view.UpdateStatus(this);

            // On the first reply isLoaded is still false, so the loading overlay is only hidden
            // for later fetches such as after a reset.
            if (isLoaded)
            {
                LoadingManager.Instance.HideLoading();
            }
            isLoaded = true;
            return PacketResult.SUCCESS;
        }



        //宝箱情報表示
        public void ShowTresureInfo(int _index)
        {
            view.ShowTresureInfo(_index);
        }

        //敵情報表示
        public void ShowEnemyInfo(int _index)
        {
            view.ShowEnemyInfo(_index);
        }

        //報酬受け取り
        public void ShowGetReward(int _index)
        {
            // Claims the reward for battle _index in the current mode. The overlay shown here is
            // hidden by ReceivedOpenTresure on success.
            LoadingManager.Instance.ShowLoading(1f);
            var query = new Dictionary<string, object>() {
                { "mode", (int)model.mode },
                { "progress", _index }
            };
            int tryCount = 30;
            Network.Instance.GameServer.Send2(PacketMessage.Create(1102, query, tryCount));
        }

        //報酬受け取り処理
        [PacketDispatch(1102)]
        public PacketResult ReceivedOpenTresure(IMessage _msg)
        {
            if (!_msg.IsStateOK)
            {
                return PacketResult.POPUP_FAILURE;
            }
            //データ更新
            var json = _msg.MessageData["json_progress"].ToString();
            JSONNode node = JSON.Parse(json);
            model.UpdateParameter(node);

            //アイテム更新
            json = _msg.MessageData["items"].ToString();
            node = JSON.Parse(json);
            // UpdateParameter adds one to progress when is_rewarded is set, so progress - 1 is the
            // battle just claimed. For example, a server progress of 3 with is_rewarded becomes 4
            // here, and this line reads battle 3.
            var battle = model.GetCrusadeBattle(model.progress - 1);
            var rewards = new Dictionary<int, int>();
            var keys = node.AsObject.GetKeys();
            // Each key of the items node is an item id holding its amount. Key 1 and the medal id
            // are added afterwards with Dictionary.Add, which throws if the items node already
            // holds either key.
            foreach (var key in keys)
            {
                rewards.Add(key.ToInt(), node[key]["amount"].AsInt);
            }
            //魔素獲得
            rewards.Add(1, battle.rewardMana);
            //トークン獲得
            var medalData = GameManager.Instance.master.ShopMaster.Data.GetMedalDataByName("TOKEN_ID_EXPEDITION_MEDAL");
            rewards.Add(medalData.medalId, battle.rewardToken);

            view.UpdateStatus(this);
            view.ShowGetReward(rewards);
            LoadingManager.Instance.HideLoading();
            return PacketResult.SUCCESS;
        }

        //戦闘リトライ
        [PacketDispatch(1105)]
        public PacketResult ReceivedCrusadeReset(IMessage _msg)
        {
            if (!_msg.IsStateOK)
            {
                return PacketResult.POPUP_FAILURE;
            }

            // A successful reset reloads the whole crusade state. That reply hides the overlay
            // shown by the restart methods, since isLoaded is already true by then.
            GetCrusadeProgressAll();

            return PacketResult.SUCCESS;
        }


        //戦闘
        public void OnPartySelect()
        {
            //バトル
            var sceneData = SceneManager.Instance.LoadSceneData(SceneManager.SceneId.QUEST_BATTLE) as Dictionary<string, object>;
            // Existing battle scene data is kept, and only the crusade keys are overwritten.
            if (sceneData == null)
            {
                sceneData = new Dictionary<string, object>();
            }

            // Reads the battle at the current progress. Its master is set only in Initialize, so
            // that must have finished first.
            var crusadeBattle = model.GetCrusadeBattle(model.progress);


            sceneData["progress"] = model.progress;
            sceneData["stageId"] = crusadeBattle.master.stageId;
            sceneData["wave1"] = crusadeBattle.enemys;
            SceneManager.Instance.StoreSceneData(SceneManager.SceneId.QUEST_BATTLE, sceneData);

            view.ShowParty();
        }

        public void OnReStartNormal()
        {

            // Sends the same 1105 request as OnReStartHard, with no query. ReceivedCrusadeReset
            // handles the reply.
            LoadingManager.Instance.ShowLoading(1f);

            view.CloseRestart();
            Network.Instance.GameServer.Send2(PacketMessage.Create(1105, null, 30));

        }

        public void OnReStartHard()
        {

            LoadingManager.Instance.ShowLoading(1f);
            view.CloseRestart();
            Network.Instance.GameServer.Send2(PacketMessage.Create(1105, null, 30));

        }
    }

}
