/*
 * Checks the crusade rules through public calls. It feeds parsed JSON to
 * CrusadeModel.UpdateParameter and reads back progress, mode and each battle's status, defeat and
 * enemies. It then builds CrusadeMapItemView items from hand-made battles to check which prefab
 * each one loads and how clicks and colours follow the battle's status. Each UpdateParam call
 * comes before the click it governs.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Saga.Tests
{
    /// <summary>The rules the map's jobs rest on: the model's update and the map item's prefab and action.</summary>
    public class CrusadeRulesTests
    {
        [Fact]
        public void UpdateParameterMovesProgressAndSetsStatusesAndEnemies()
        {
            var model = new CrusadeModel();
            // Battle 2 deals 100 damage against 100 hp, battle 3 deals 49 against 50, and battle 4
            // has no characters, so the three keys cover a beaten battle, a live one and an
            // unreached one.
            model.UpdateParameter(JSON.Parse(@"{""progress"": 2, ""is_rewarded"": true, ""mode"": 1, ""matching"": {
                ""2"": {""player"": {""name"": ""P"", ""level"": 3, ""guild_id"": 9}, ""reward_mana"": 10, ""characters"": [
                    {""character_id"": 7, ""hp"": 100, ""damage"": 100, ""skill_point"": 3, ""skill_1"": {""id"": 4, ""level"": 2}}]},
                ""3"": {""characters"": [{""character_id"": 8, ""hp"": 50, ""damage"": 49}]},
                ""4"": {}}}"));

            // Progress 2 with is_rewarded true is expected to come back as 3, and mode 1 as HARD.
            Assert.Equal(3, model.progress);
            Assert.Equal(CrusadeModel.MODE.HARD, model.mode);
            var defeated = model.GetCrusadeBattle(2);
            Assert.True(defeated.isDefeat);
            Assert.Equal(CrusadeModel.Status.DISABLE, defeated.status);
            Assert.Equal(new[] { 7, 100, 100, 3 }, new[] { defeated.enemys[0].characterId, defeated.enemys[0].hp, defeated.enemys[0].damage, defeated.enemys[0].skillPoint });
            Assert.Equal("P", defeated.player.name);
            Assert.Equal(10, defeated.rewardMana);
            // Battle 3 sits at the new progress and is expected enabled, while battle 4, past it,
            // is expected unreached.
            Assert.False(model.GetCrusadeBattle(3).isDefeat);
            Assert.Equal(CrusadeModel.Status.ENABLE, model.GetCrusadeBattle(3).status);
            Assert.False(model.GetCrusadeBattle(4).isDefeat);
            Assert.Equal(CrusadeModel.Status.UNREACHED, model.GetCrusadeBattle(4).status);
        }

        [Fact]
        public void ADefeatedBattleNotYetRewardedStaysCurrent()
        {
            var model = new CrusadeModel();
            // Damage 50 equals hp 50, so battle 1 counts as defeated, yet with is_rewarded false
            // the progress stays at 1 and the battle stays enabled.
            model.UpdateParameter(JSON.Parse(@"{""progress"": 1, ""is_rewarded"": false, ""matching"": {
                ""1"": {""characters"": [{""character_id"": 8, ""hp"": 50, ""damage"": 50}]}}}"));
            Assert.Equal(1, model.progress);
            Assert.True(model.GetCrusadeBattle(1).isDefeat);
            Assert.Equal(CrusadeModel.Status.ENABLE, model.GetCrusadeBattle(1).status);
        }

        /// <summary>
        /// Records each notification as a short string so the exact order and index of every call
        /// can be asserted.
        /// </summary>
        class Listener : CrusadeMapItemView.ICrusadeItemListener
        {
            public List<string> calls = new List<string>();
            public void ShowEnemyInfo(int _index) { calls.Add("enemy " + _index); }
            public void ShowGetReward(int _index) { calls.Add("reward " + _index); }
            public void ShowTresureInfo(int _index) { calls.Add("info " + _index); }
        }

        /// <summary>
        /// Builds a battle at index 5 with symbol 2 and one enemy of 10 hp. The tests pass damage
        /// 10 for a beaten enemy and 0 for an untouched one, and a literal 0 status converts to the
        /// enum.
        /// </summary>
        static CrusadeModel.CrusadeBattle Battle(CrusadeModel.Status status, int damage, int tresureId = 3)
        {
            var battle = new CrusadeModel.CrusadeBattle { index = 5, status = status, master = new CrusadeMaster { symbolId = 2, tresureId = tresureId } };
            battle.enemys.Add(Enemy.Create(new Dictionary<string, object> { { "hp", 10 }, { "damage", damage } }));
            return battle;
        }

        [Fact]
        public void MapItemPrefabFollowsTheMaster()
        {
            // With a true first argument, tresureId 3 gives the gold chest and 2 the purple one.
            // TresureId 0, or a false first argument, gives the enemy prefab numbered by symbolId
            // 2. Unity adds (Clone) to the name of an instantiated copy.
            Assert.Equal("CrusadeTresureGOLD(Clone)", CrusadeMapItemView.Create(true, Battle(0, 0, 3)).name);
            Assert.Equal("CrusadeTresurePurple(Clone)", CrusadeMapItemView.Create(true, Battle(0, 0, 2)).name);
            Assert.Equal("CrusadeEnemy2(Clone)", CrusadeMapItemView.Create(true, Battle(0, 0, 0)).name);
            Assert.Equal("CrusadeEnemy2(Clone)", CrusadeMapItemView.Create(false, Battle(0, 0, 1)).name);
        }

        [Fact]
        public void MapItemActionAndColourFollowTheStatus()
        {
            var listener = new Listener();
            var chest = CrusadeMapItemView.Create(true, Battle(0, 0));
            var enemy = CrusadeMapItemView.Create(false, Battle(0, 0));
            chest.notify.AddListener(listener);
            enemy.notify.AddListener(listener);
            // Invoking onClick directly runs the view's click handler without an event system.
            void Click(CrusadeMapItemView item) { item.GetComponent<Button>().onClick.Invoke(); }

            // The enemy's colour follows its status: unreached gray, enabled white, disabled
            // black. Updating also renames the item from the battle index.
            enemy.UpdateParam(false, false, Battle(CrusadeModel.Status.UNREACHED, 0));
            Click(enemy);
            Assert.Equal(Color.gray, enemy.GetComponent<Image>().color);
            enemy.UpdateParam(false, false, Battle(CrusadeModel.Status.ENABLE, 0));
            Click(enemy);
            Assert.Equal(Color.white, enemy.GetComponent<Image>().color);
            enemy.UpdateParam(false, false, Battle(CrusadeModel.Status.DISABLE, 10));
            Click(enemy);
            Assert.Equal(Color.black, enemy.GetComponent<Image>().color);
            Assert.Equal("enemy_5", enemy.name);

            chest.UpdateParam(true, false, Battle(CrusadeModel.Status.ENABLE, 0));
            Click(chest);
            Assert.Equal(Color.gray, chest.GetComponent<Image>().color);
            chest.UpdateParam(true, false, Battle(CrusadeModel.Status.ENABLE, 10));
            Click(chest);
            chest.UpdateParam(true, true, Battle(CrusadeModel.Status.DISABLE, 10));
            Click(chest);
            Assert.Equal(Color.black, chest.GetComponent<Image>().color);

            // Six clicks yield only these four notifications, so some clicks notify nothing.
            Assert.Equal(new[] { "enemy 5", "enemy 5", "info 5", "reward 5" }, listener.calls);
        }
    }
}
