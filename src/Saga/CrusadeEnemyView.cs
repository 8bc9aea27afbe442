/*
 * Fills one enemy panel from a crusade battle entry. Three localized labels take the opponent's
 * name, level and guild id by placeholder replacement. The player icon and the enemy icons are
 * then rebuilt from scratch. UpdateParam can be called again whenever the battle changes, because
 * each call destroys the old icons before creating new ones.
 */
using System;
using Saga;
using UnityEngine;
using UnityEngine.UI;

namespace Saga
{
    //敵表示
    public class CrusadeEnemyView : MonoBehaviour
    {
        public Text title;

        //参加者名
        public Text playerName;
        //プレイヤーレベル
        public Text playerLevel;
        //ギルド名
        public Text playerGuildName;
        //敵コンテンツ
        public GameObject enemyContents;
        //プレイヤーアイコン
        public GameObject playerIconEmitter;
        //バトルボタン
        public Button battleButton;

        private void Awake()
        {
        }

        public void UpdateParam(CrusadeModel.CrusadeBattle _battleParam)
        {
            I18n i18n = I18n.Instance;

            //参加者名
            playerName.text = i18n.t("enemy_name", "crusade").Replace("%name%", _battleParam.player.name);
            //プレイヤーレベル
            playerLevel.text = i18n.t("enemy_level", "crusade").Replace("%num%", _battleParam.player.level.ToString());
            //ギルド名
            playerGuildName.text = i18n.t("enemy_guild", "crusade").Replace("%name%", _battleParam.player.guildId.ToString());

            // With no icon holder the method returns here, so the enemy row and the battle button
            // keep whatever they showed before.
            if (playerIconEmitter == null)
            {

                return;
            }
            //プレイヤー
            foreach (Transform child in playerIconEmitter.transform)
            {
                Destroy(child.gameObject);
            }
            var icon = AvatarHelper.CreateIcon(_battleParam.player, null, null);
            icon.transform.SetParent(playerIconEmitter.transform, false);
            icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            foreach (Transform child in enemyContents.transform)
            {
                Destroy(child.gameObject); //オブジェクトの削除
            }

            for (int i = 0; i < _battleParam.enemys.Count; i++)
            {
                Character crusadeEnemy = _battleParam.enemys[i];

                CharacterRawIcon.DefineParts option = CharacterRawIcon.DefineParts.CRUSADE_ICON;
                // An enemy is drawn as defeated when it is down itself or when the whole battle
                // counts as cleared, which needs every enemy to have no hp left.
                if (_battleParam.isDefeat || crusadeEnemy.IsDefeat)
                {
                    option |= CharacterRawIcon.DefineParts.DEFEAT;
                }

                CharacterRawIcon enemyIcon = CharacterHelper.CreateIcon(crusadeEnemy, option);
                enemyIcon.ChangeScale(1.4f);
                enemyIcon.transform.SetParent(enemyContents.transform, false);
                // Icons sit in a row 135 units apart, starting at -630: the first at -630 and the
                // fifth at -90.
                enemyIcon.transform.localPosition = new Vector2(-630 + i * 135, 0);
            }

            // The battle can be started only while some enemy still has hp left. isDefeat is false
            // for an empty enemy list, so a battle with no enemies keeps the button active.
            battleButton.interactable = !_battleParam.isDefeat;
        }
    }
}
