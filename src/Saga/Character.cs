/*
 * Turns server values into game objects: Character reads its known keys from a parameter
 * dictionary, Enemy wraps that in a factory, OtherPlayer reads another user's fields from a JSON
 * node, and ToInt parses a string as an int.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;

namespace Saga
{
    public class Character
    {
        public int characterId;
        public int hp;
        public int damage;
        public int skillPoint;

        /// <summary>Down once the damage reaches the hp.</summary>
        public bool IsDefeat
        {
            // Zero or less left counts as down: hp 100 with damage 100 or 120 gives true, and
            // damage 99 gives false.
            get { return hp - damage <= 0; }
        }

        /// <summary>Takes the values the server sent; keys it does not hold, such as skills, are left out.</summary>
        public void UpdateByServerParameters(Dictionary<string, object> _params)
        {
            // Only the four known keys are read and any other key is skipped; Convert.ToInt32
            // takes numbers or numeric strings alike, so values that arrive as text also work.
            foreach (var pair in _params)
            {
                switch (pair.Key)
                {
                    case "character_id": characterId = Convert.ToInt32(pair.Value); break;
                    case "hp": hp = Convert.ToInt32(pair.Value); break;
                    case "damage": damage = Convert.ToInt32(pair.Value); break;
                    case "skill_point": skillPoint = Convert.ToInt32(pair.Value); break;
                }
            }
        }
    }

    public class Enemy : Character
    {
        public static Enemy Create(Dictionary<string, object> _params)
        {
            var enemy = new Enemy();
            enemy.UpdateByServerParameters(_params);
            return enemy;
        }
    }

    /// <summary>Another user, as the server describes them.</summary>
    public class OtherPlayer
    {
        public string name;
        public int level;
        public int guildId;

        public OtherPlayer(JSONNode _node)
        {
            name = _node["name"].Value;
            level = _node["level"].AsInt;
            guildId = _node["guild_id"].AsInt;
        }
    }

    public static class StringExtensions
    {
        public static int ToInt(this string _value)
        {
            return int.Parse(_value);
        }
    }
}
