// Stand-in for the game's battle (not the fight itself, which would outgrow all its callers):
// from the battle process's data it gives the result the battle scene hands to BattleEnd.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Saga
{
    public static class BattleStandIn
    {
        /// <summary>
        /// A party with a member standing wins and each enemy takes its remaining hp; each member
        /// takes 10 damage per enemy standing at the start, at most its remaining hp.
        /// </summary>
        public static Dictionary<string, object> Fight(Dictionary<string, object> _battleData)
        {
            var party = (List<Character>)_battleData["party"];
            var enemies = (List<Enemy>)((Hashtable)_battleData["battleData"])["wave1"];
            var standing = enemies.Count(enemy => !enemy.IsDefeat);
            var win = party.Any(member => !member.IsDefeat);
            return new Dictionary<string, object>
            {
                { "judge", win ? 1 : 0 },
                { "player_damages", party.ToDictionary(member => member.characterId.ToString(), member => (object)Math.Min(standing * 10, member.hp - member.damage)) },
                { "enemy_damages", enemies.Select(enemy => (object)(win ? enemy.hp - enemy.damage : 0)).ToList() },
            };
        }
    }
}
