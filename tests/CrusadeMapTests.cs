using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Saga.Tests.Game;

namespace Saga.Tests
{
    /// <summary>The crusade map's jobs, from the example's start against the game server stand-in.</summary>
    public class CrusadeMapTests
    {
        const string Map = "UIRoot/ScrollView/Contents/";

        [Fact]
        public void OpensTheMapColouredByTheServersProgress()
        {
            using var game = new Game().OnMap();
            Assert.Equal("Crusade", Scene);
            Assert.Equal(20, Find("UIRoot/ScrollView/Contents").transform.Cast<Transform>().Count());
            Assert.Equal(Color.white, Get<Image>(Map + "enemy_1").color);
            Assert.Equal("tapped " + Map + "enemy_1", Host.Tap(Map + "enemy_1"));
            Assert.Equal(Color.gray, Get<Image>(Map + "enemy_2").color);
            Assert.Equal(Color.gray, Get<Image>(Map + "tresure_10").color);
            Assert.NotNull(Find("UIRoot/InfoNormal"));
            Assert.Null(Find("UIRoot/InfoHard"));
            Assert.Equal(new Vector3(-640, -385, 0), Find("UIRoot/ScrollView/Contents").transform.localPosition);
            Assert.Equal("crusade_bg", Get<Image>("CrusadeMain/Background").sprite.name);
            Assert.Null(Find("LoadingManager/Loading"));
        }

        [Fact]
        public void TheMapWaitsForAUIRootThatComesLater()
        {
            using var game = new Game();
            Until(() => Scene == "Crusade");
            var root = Find("UIRoot");
            root.SetActive(false);
            Until(() => Find("CrusadeMain/Background").GetComponent<Image>().sprite != null);
            Host.Frames(5);
            root.SetActive(true);
            game.OnMap();
            Assert.Equal(Color.white, Get<Image>(Map + "enemy_1").color);
        }

        [Fact]
        public void WithoutAServerTheLoginEndsInAMessageBox()
        {
            using var game = new Game(withServer: false);
            Until(() => Find("MessageBox") != null);
            Assert.Equal("The request 1001 failed (state -1).", Get<Text>("MessageBox/Text").text);
            Tap("MessageBox/OK");
            Assert.Null(Find("MessageBox"));
            Assert.Equal("Title", Scene);
        }

        [Fact]
        public void EnemySymbolShowsTheOpponentAndTheirEnemies()
        {
            using var game = new Game().OnMap();
            Tap(Map + "enemy_1");
            Assert.Equal("Aldo", Get<Text>("UIRoot/EnemyPopup/PlayerName").text);
            Assert.Equal("Lv. 5", Get<Text>("UIRoot/EnemyPopup/PlayerLevel").text);
            Assert.Equal("Guild 0", Get<Text>("UIRoot/EnemyPopup/PlayerGuildName").text);
            Assert.NotNull(Find("UIRoot/EnemyPopup/PlayerIcon/Avatar"));
            Assert.NotNull(Find("UIRoot/EnemyPopup/Enemies/Character2/CRUSADE_ICON"));
            Assert.Null(Find("UIRoot/EnemyPopup/Enemies/Character2/DEFEAT"));
            Assert.Equal(2, Find("UIRoot/EnemyPopup/Enemies").transform.Cast<Transform>().Count());
            Assert.True(Get<Button>("UIRoot/EnemyPopup/BattleButton").interactable);

            game.WinBattle(1);
            Tap(Map + "enemy_1");
            Assert.NotNull(Find("UIRoot/EnemyPopup/Enemies/Character2/DEFEAT"));
            Assert.False(Get<Button>("UIRoot/EnemyPopup/BattleButton").interactable);
        }

        [Fact]
        public void ChestNotYetClaimableShowsItsRewardsHidingZeroAmounts()
        {
            using var game = new Game().OnMap();
            Tap(Map + "tresure_2");
            Assert.Equal("600", Get<Text>("UIRoot/TresureInfo/ManaText").text);
            Assert.NotNull(Find("UIRoot/TresureInfo/ManaImage"));
            Assert.Null(Find("UIRoot/TresureInfo/CoinText"));
            Assert.Null(Find("UIRoot/TresureInfo/CoinImage"));
            Tap("UIRoot/CloseButton");
            Assert.Null(Find("UIRoot/TresureInfo"));
            Assert.Null(Find("UIRoot/CloseButton"));
        }

        [Fact]
        public void ClaimingTheChestOfADefeatedBattleListsTheRewardsOnce()
        {
            using var game = new Game().OnMap().WinBattle(1);
            Assert.Equal(Color.white, Get<Image>(Map + "tresure_1").color);
            Tap(Map + "tresure_1");
            Until(() => Find("UIRoot/RewardPopup") != null);
            var rows = Find("UIRoot/RewardPopup/Contents").transform.Cast<Transform>().Select(row => row.Find("Text").GetComponent<Text>().text);
            Assert.Equal(new[] { "Potion  x 2", "  x 500", "  x 5" }, rows);
            Assert.Null(Find("LoadingManager/Loading"));

            Assert.Equal(Color.black, Get<Image>(Map + "tresure_1").color);
            Tap("UIRoot/CloseButton");
            Tap(Map + "tresure_1", 20);
            Assert.Null(Find("UIRoot/RewardPopup"));
            Assert.Null(Find("UIRoot/TresureInfo"));
            Assert.Equal(1, game.ServerLog().Split('\n').Count(line => line.StartsWith("request 1102")));
        }

        [Fact]
        public void ARefusedClaimEndsInAMessageBox()
        {
            using var game = new Game().OnMap();
            Find("CrusadeMain").GetComponent<CrusadeMain>().ShowGetReward(1);
            Until(() => Find("MessageBox") != null);
            Assert.Equal("The request 1102 failed (state 1).", Get<Text>("MessageBox/Text").text);
            Tap("MessageBox/OK");
        }

        [Fact]
        public void RestartBeginsAgainFromTheFirstBattle()
        {
            using var game = new Game().OnMap().WinBattle(1);
            Tap(Map + "tresure_1");
            Until(() => Get<Image>(Map + "tresure_1").color.Equals(Color.black));
            Tap("UIRoot/RestartButton");
            Tap("UIRoot/RestartPopup/Normal", 0);
            Assert.Null(Find("UIRoot/RestartPopup"));
            Assert.NotNull(Find("LoadingManager/Loading"));
            Until(() => Get<Image>(Map + "tresure_1").color.Equals(Color.gray));
            Assert.Null(Find("LoadingManager/Loading"));
            Tap(Map + "enemy_1");
            Assert.True(Get<Button>("UIRoot/EnemyPopup/BattleButton").interactable);
            Assert.Null(Find("UIRoot/EnemyPopup/Enemies/Character2/DEFEAT"));
        }

        [Fact]
        public void ShopHelpAndBackLeaveOrCoverTheMap()
        {
            using var game = new Game().OnMap();
            Tap("UIRoot/HelpButton");
            Assert.Equal("Crusade", Get<Text>("UIRoot/HelpPopup/Title").text);
            Assert.StartsWith("Defeat the ten", Get<Text>("UIRoot/HelpPopup/Text").text);
            Tap("UIRoot/HelpPopup/CloseButton");
            Assert.Null(Find("UIRoot/HelpPopup"));

            Tap("UIRoot/ShopButton");
            Assert.Equal("Shop", Scene);
            Assert.Equal(9, SceneManager.Instance.LoadSceneData(SceneManager.SceneId.SHOP));

            new Game().OnMap();
            Tap("UIRoot/BackButton");
            Assert.Equal("Home", Scene);
        }
    }
}
