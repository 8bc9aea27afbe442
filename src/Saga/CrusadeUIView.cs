/*
 * Builds and refreshes the crusade map screen and its popups from a CrusadeModel that CrusadeMain
 * hands over through SetModel before it calls UpdateStatus or UpdateScrollSize. Start looks up the
 * child panels by fixed names. UpdateStatus creates the two map items of each battle the first
 * time, caches them by key and refreshes all of them on each later call. The Show methods fill a
 * popup from the model or from given data and open it through OnPopupShow, which wires the shared
 * close button. OnPopupClose hides the popup and clears that button's listeners again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Saga
{
    public class CrusadeUIView : MonoBehaviour, IDisposable
    {
        /// <summary>
        /// Shared with CrusadeMain: popups read battles from it, and UpdateStatus also writes
        /// battle status back into it.
        /// </summary>
        private CrusadeModel model;

        /// <summary>
        /// Only the info panel that matches the current mode is active after UpdateStatus.
        /// </summary>
        private GameObject infoHard;
        private GameObject infoNormal;
        /// <summary>
        /// The map content panel that UpdateScrollSize moves to bring the current progress into
        /// view.
        /// </summary>
        private RectTransform scrollView;
        private GameObject partyFormation;
        /// <summary>
        /// One close button serves every popup; its listeners are added when a popup opens and
        /// removed when one closes.
        /// </summary>
        private Button closeButton;

        //リスタート
        private GameObject restartPopup;
        //報酬受け取り
        private CrusadeRewardView rewardPopup;
        //敵表示
        private CrusadeEnemyView enemyPopup;
        private CrusadeTresureInfo tresureInfo;

        //マップアイテム
        private Dictionary<int, CrusadeMapItemView> crusadeMapItemViews = new Dictionary<int, CrusadeMapItemView>();
        /// <summary>
        /// Each child path must exist, or the .gameObject access on the null Find result throws.
        /// </summary>
        void Start()
        {
            infoHard = transform.Find("InfoHard").gameObject;
            infoNormal = transform.Find("InfoNormal").gameObject;

            closeButton = transform.Find("CloseButton").gameObject.GetComponent<Button>();
            //リトライ
            restartPopup = transform.Find("RestartPopup").gameObject;
            //報酬受け取り
            rewardPopup = transform.Find("RewardPopup").gameObject.GetComponent<CrusadeRewardView>();
            //敵情報
            enemyPopup = transform.Find("EnemyPopup").gameObject.GetComponent<CrusadeEnemyView>();
            //編成
            partyFormation = transform.Find("PartyFormation").gameObject;

            //宝箱情報
            tresureInfo = transform.Find("TresureInfo").gameObject.GetComponent<CrusadeTresureInfo>();
            scrollView = transform.Find("ScrollView/Contents") as RectTransform;
        }

        public void Dispose()
        {
        }

        public void SetModel(CrusadeModel _model)
        {
            model = _model;
        }

        /// <summary>
        /// CrusadeMain passes itself as _listener, so map item clicks come back to its
        /// ShowEnemyInfo, ShowGetReward and ShowTresureInfo.
        /// </summary>
        public void UpdateStatus(object _listener)
        {
            //進行状態を送る
            infoHard.SetActive(model.mode == CrusadeModel.MODE.HARD);
            infoNormal.SetActive(model.mode == CrusadeModel.MODE.NORMAL);
            // This is the same node that Start stores as scrollView; new map items are placed
            // under it.
            GameObject targetParent = transform.Find("ScrollView/Contents").gameObject;

            // Map item keys are battle * 10 + slot, slot 0 for the enemy and 1 for the chest, e.g.
            // battle 3's chest is 31.
            for (int i = 1; i <= model.CrusadeBattleCount(); i++)
            {
                CrusadeModel.CrusadeBattle crusadeBattle = model.GetCrusadeBattle(i);
                // Every battle before progress is forced to DISABLE here, overriding what the
                // model parsed.
                if (i < model.progress)
                {
                    crusadeBattle.status = CrusadeModel.Status.DISABLE;
                }
                for (int j = 0; j < 2; j++)
                {
                    CrusadeMapItemView mapItem;
                    if (!crusadeMapItemViews.ContainsKey(i * 10 + j))
                    {
                        // Create reads crusadeBattle.master, which CrusadeMain assigns before its
                        // first UpdateStatus call.
                        mapItem = CrusadeMapItemView.Create(j != 0, crusadeBattle);
                        mapItem.transform.SetParent(targetParent.transform, false);
                        // The listener is added only when an item is first created, so later calls
                        // with another listener do not reach existing items.
                        mapItem.notify.AddListener(_listener);
                        crusadeMapItemViews.Add(i * 10 + j, mapItem);
                    }
                    else
                    {
                        mapItem = crusadeMapItemViews[i * 10 + j];
                    }
                    bool isTresure = j != 0;
                    // Existing items are refreshed on every call, so new status from a reward or a
                    // reset reaches the map.
                    mapItem.UpdateParam(isTresure, model.isRewarded, crusadeBattle);
                }
            }

            //ある程度完成したら編成を更新
            PartyFormation formation = partyFormation.GetComponent<PartyFormation>();
            // The party icons are refreshed only when the formation panel carries a PartyFormation
            // component.
            if (formation != null)
            {
                formation.IconUpdate();
            }
        }


        /// <summary>
        /// CrusadeMain calls this after the first load. Only progress is read; for example,
        /// progress 5 moves the content to x -1123, while y is always -385.
        /// </summary>
        public void UpdateScrollSize()
        {
            float posX = -640;
            // Scroll stops: progress 1–3 at -640, 4–5 at -1123, and 6 or more at -1656.
            if (model.progress >= 4 && model.progress < 6)
            {
                posX = -1123;

            }
            else if (model.progress >= 6)
            {
                posX = -1656;

            }

            scrollView.transform.localPosition = new Vector3(posX, -385, 0);
        }




        //敵情報
        public void ShowEnemyInfo(int _index)
        {
            // _index is the battle number from the tapped map item; the popup is filled before it
            // is shown.
            enemyPopup.UpdateParam(model.GetCrusadeBattle(_index));
            OnPopupShow(enemyPopup.gameObject);
        }
        //報酬受け取り
        public void ShowGetReward(Dictionary<int, int> _dic)
        {
            // Keys are item ids and values are amounts, built by CrusadeMain from the reward
            // reply.
            rewardPopup.UpdateParam(_dic);
            OnPopupShow(rewardPopup.gameObject);
        }
        //宝箱情報
        public void ShowTresureInfo(int _index)
        {
            CrusadeModel.CrusadeBattle battleParam = model.GetCrusadeBattle(_index);
            // The chest preview shows only that battle's mana and token amounts.
            tresureInfo.UpdateParam(battleParam.rewardMana, battleParam.rewardToken);
            OnPopupShow(tresureInfo.gameObject);
        }


        //編成表示
        public void ShowParty()
        {

            // The battle scene data has already been stored by CrusadeMain.OnPartySelect before
            // this panel opens.
            PartyFormation formation = partyFormation.GetComponent<PartyFormation>();

            if (formation != null)
            {
                // The crusade always uses party slot 4.
                formation.PartyId = PartyFormation.CRUSADE_PARTY_ID;
                partyFormation.SetActive(true);
            }
        }

        //リスタートを閉じる
        public void CloseRestart()
        {
            OnPopupClose(restartPopup);
        }

        /// <summary>
        /// Opens the restart popup with the same steps as OnPopupShow(restartPopup).
        /// </summary>
        public void OnLevelChange()
        {
            //ボタンの表示
            closeButton.gameObject.SetActive(true);
            //デリゲートの生成と登録
            closeButton.onClick.AddListener(() => { OnPopupClose(restartPopup); });
            restartPopup.SetActive(true);
        }

        public void OnReStart()
        {
            //ボタンの表示
            closeButton.gameObject.SetActive(true);
            //デリゲートの生成と登録
            closeButton.onClick.AddListener(() => { OnPopupClose(restartPopup); });
            restartPopup.SetActive(true);
        }

        public void OnShop()
        {
            SceneManager.Instance.LoadScene(SceneManager.SceneId.SHOP, 9);
        }

        ///ヘルプ画面
        public void OnHelpShow()
        {
            // The help popup is placed under this view so it is shown inside the crusade UI.
            var help = HelpPopup.Show(I18n.Instance.t("title", "crusade"), I18n.Instance.t("help", "crusade"));
            help.transform.SetParent(this.transform, false);
        }

        /// <summary>
        /// Each call adds one more close listener, and these build up until OnPopupClose removes
        /// them all.
        /// </summary>
        public void OnPopupShow(GameObject _obj)
        {
            //ボタンの表示
            closeButton.gameObject.SetActive(true);
            //デリゲートの生成と登録
            closeButton.onClick.AddListener(() => { OnPopupClose(_obj); });
            _obj.SetActive(true);
        }

        //ポップアップを閉じる
        public void OnPopupClose(GameObject _obj)
        {
            // RemoveAllListeners clears only the listeners added in code, so one close always
            // resets the button for the next popup.
            closeButton.gameObject.SetActive(false);
            closeButton.onClick.RemoveAllListeners();
            _obj.SetActive(false);
        }
    }
}
