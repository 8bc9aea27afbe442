/*
 * These tests check party formation and the crusade battle against the stub server, and the rules
 * behind them. They cover the map styling after a win and the stored damage. They cover how a
 * defeated character is refused and styled. They cover the RC4 cipher used for the battle result,
 * and the error path when a battle has no characters. Some tests drive the whole host through
 * Game; others build a PartyFormation directly on the shared character holder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Saga.Tests.Game;

namespace Saga.Tests
{
    /// <summary>The party choice and the crusade battle, and the rules they rest on.</summary>
    public class PartyBattleTests
    {
        const string Map = "UIRoot/ScrollView/Contents/";

        [Fact]
        public void APartyFightsTheCurrentBattleAndTheMapShowsItDefeated()
        {
            using var game = new Game().OnMap();
            Tap(Map + "enemy_1");
            Tap("UIRoot/EnemyPopup/BattleButton");
            Tap("UIRoot/PartyFormation/List/Character1", 0);
            Tap("UIRoot/PartyFormation/List/Character3", 0);
            Assert.NotNull(Find("UIRoot/PartyFormation/Party/Character3/LIFE_GAUGE"));
            Tap("UIRoot/PartyFormation/DecideButton");
            Until(() => Scene == "QuestBattle");
            Until(() => Scene == "Crusade");
            game.OnMap();

            // After the win, the beaten enemy turns black and its treasure turns white.
            Assert.Equal(Color.black, Get<Image>(Map + "enemy_1").color);
            Assert.Equal(Color.white, Get<Image>(Map + "tresure_1").color);
            // Each of the two chosen characters took 20 damage, matching the player damages
            // reported in the server log below.
            Assert.Equal(20, GameManager.Instance.charactersHolder.Gets()[1].damage);
            var log = game.ServerLog();
            Assert.Contains("1104 battle 1 judge 1 enemy damages [120,100] player damages {\"1\":20,\"3\":20}", log);
        }

        [Fact]
        public void ADefeatedCharacterIsRefusedAndStyledDefeat()
        {
            // Gets returns the shared holder, so clearing and refilling it here also changes what
            // later code sees.
            var characters = GameManager.Instance.charactersHolder.Gets();
            characters.Clear();
            characters[1] = new Character { characterId = 1, hp = 100 };
            // Damage equal to hp marks character 2 as defeated.
            characters[2] = new Character { characterId = 2, hp = 100, damage = 100 };
            var formation = new GameObject("Formation", typeof(PartyFormation)).GetComponent<PartyFormation>();
            formation.PartyId = 4;
            // Once PartyId is set, the list holds a button per character, and a defeated one is
            // not interactable.
            Assert.False(formation.transform.Find("List/Character2").GetComponent<Button>().interactable);

            formation.transform.Find("List/Character1").GetComponent<Button>().onClick.Invoke();
            var icon = formation.transform.Find("Party/Character1");
            bool Shown(string part) { return icon.Find(part).gameObject.activeSelf; }
            // The four flags are the CRUSADE_ICON, DEFEAT, LIFE_GAUGE and SKILL_GAUGE parts; only
            // DEFEAT is hidden for a healthy member.
            Assert.Equal(new[] { true, false, true, true }, new[] { Shown("CRUSADE_ICON"), Shown("DEFEAT"), Shown("LIFE_GAUGE"), Shown("SKILL_GAUGE") });
            characters[1].damage = 100;
            // A change in damage shows only after IconUpdate is called.
            formation.IconUpdate();
            Assert.True(Shown("DEFEAT"));
            // Destroyed here because the object would otherwise stay in the shared scene for later
            // tests.
            Object.Destroy(formation.gameObject);
        }

        [Fact]
        public void RC4IsTheStandardCipherAndRoundTripsTheBattleResult()
        {
            var rc4 = new RC4();
            rc4.SetKey(Encoding.ASCII.GetBytes("Key"));
            // Compares the ciphertext for a fixed key and message as hex.
            Assert.Equal("BBF316E8D940AF0AD3", System.Convert.ToHexString(rc4.Encrypt("Plaintext")));
            const string result = "{\"judge\":1,\"enermy_damages\":[120,100]}";
            // The same instance encrypts and then decrypts, so the round trip must give back the
            // exact JSON.
            Assert.Equal(result, rc4.Decrypt(rc4.Encrypt(result)));
        }

        [Fact]
        public void ABattleWithoutCharactersShowsTheErrorAndReturnsToTheMap()
        {
            using var game = new Game().OnMap();
            // A null wave1 and a null characterIds give a battle without readable party data.
            var data = new Dictionary<string, object> { { "battleId", 4 }, { "progress", 1 }, { "stageId", 1 }, { "wave1", null }, { "characterIds", null } };
            SceneManager.Instance.LoadScene(SceneManager.SceneId.QUEST_BATTLE, data);
            Until(() => Find("MessageBox") != null);
            Assert.Equal("QuestBattle", Scene);
            Assert.Equal("The party's characters could not be read.", Get<Text>("MessageBox/Text").text);
            Tap("MessageBox/OK");
            Until(() => Scene == "Crusade");
            // The error path sends no 1104 request to the server.
            Assert.DoesNotContain("request 1104", game.ServerLog());
        }
    }
}
