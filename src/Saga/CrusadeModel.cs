/*
 * Holds the client-side crusade state: progress, reset count, difficulty mode and its unlock
 * level, the rewarded flag, and up to ten battle entries. UpdateParameter reads a progress JSON
 * node from the server and fills these fields. It also rebuilds each battle listed under
 * "matching" with its enemies, opponent and rewards, then sets each battle's status. Battles are
 * addressed 1 to 10 and created on first access by GetCrusadeBattle, so callers get an object for
 * any index in that range.
 */
using System;
using System.Collections.Generic;
using Saga;
using SimpleJSON;

namespace Saga
{
    public class CrusadeModel : IDisposable
    {
        /// <summary>
        /// Fixed at ten slots. Battle id 1 maps to slot 0 and id 10 to slot 9.
        /// </summary>
        private CrusadeBattle[] crusadeBattles = new CrusadeBattle[10];

        public int progress;//進行度
        public int resetCount;
        public MODE mode;//難易度
        public int modeLimit;//難易度解禁レベル
        public bool isRewarded;

        //戦闘情報
        public class CrusadeBattle
        {
            public int index;
            public List<Enemy> enemys = new List<Enemy>(5);
            public OtherPlayer player = null;
            public int rewardMana;
            public int rewardToken;
            public CrusadeMaster master;
            public Status status;

            /// <summary>
            /// True only when the list holds at least one enemy and every enemy's hp minus damage
            /// is zero or less. For example, an enemy with hp 100 and damage 100 counts as down,
            /// while an empty list counts as not defeated.
            /// </summary>
            public bool isDefeat
            {
                get
                {
                    if (enemys.Count <= 0)
                    {
                        return false;
                    }
                    foreach (var item in enemys)
                    {
                        if (item.hp - item.damage > 0)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
        }



        //Preparing対応データを生成する
        public CrusadeBattle GetCrusadeBattle(int _index)
        {
            // Turns the 1-based battle id into a slot index. Ids outside 1 to 10 throw
            // IndexOutOfRangeException.
            _index--;
            if (crusadeBattles[_index] == null)
            {
                crusadeBattles[_index] = new CrusadeBattle();
            }
            return crusadeBattles[_index];
        }

        public int CrusadeBattleCount()
        {
            // Returns the slot count of 10, not the number of battles filled in.
            return crusadeBattles.Length;
        }

        //遠征全体を更新
        public void UpdateParameter(JSONNode jsonNode)
        {

            // Each field changes only when its key is present, so a node without a key keeps the
            // earlier value.
            if (jsonNode["progress"] != null)
            {
                progress = jsonNode["progress"].AsInt;
            }
            if (jsonNode["cnt_reset"] != null)
            {
                resetCount = jsonNode["cnt_reset"].AsInt;
            }
            if (jsonNode["mode"] != null)
            {
                mode = (MODE)jsonNode["mode"].AsInt;
            }
            if (jsonNode["mode_limit"] != null)
            {
                modeLimit = jsonNode["mode_limit"].AsInt;
            }

            if (jsonNode["is_rewarded"] != null)
            {
                isRewarded = jsonNode["is_rewarded"].AsBool;
            }
            // Once the current battle's reward has been taken, progress points to the next battle.
            // For example, progress 3 with is_rewarded becomes 4.
            if (isRewarded)
            {
                ++progress;
            }

            // Keys under "matching" are battle ids written as strings, each mapped to that
            // battle's data.
            JSONNode node = JSON.Parse(jsonNode["matching"].ToString());

            List<string> keys = node.AsObject.GetKeys();
            foreach (string listKey in keys)
            {

                int battleId = listKey.ToInt();
                JSONNode item = node[listKey];

                if (item == null)
                {
                    continue;
                }

                CrusadeBattle battle = GetCrusadeBattle(battleId);

                //バトルインフォ
                battle.index = battleId;
                //敵情報  

                if (item["characters"] != null)
                {
                    // A fresh list replaces the old one, so enemies from a previous reply are not
                    // kept.
                    battle.enemys = new List<Enemy>();

                    JSONNode charaNode = JSON.Parse(item["characters"].ToString());

                    for (int i = 0; i < charaNode.Count; i++)
                    {
                        Dictionary<string, object> dic = new Dictionary<string, object>();

                        List<string> keyValue = charaNode[i].AsObject.GetKeys();
                        foreach (string key in keyValue)
                        {

                            // Keys containing "skill_", other than "skill_point" itself, hold
                            // objects and become nested dictionaries of ints. Every other value is
                            // read as a single int.
                            if (key.Contains("skill_") && key.CompareTo("skill_point") != 0)
                            {

                                Dictionary<string, object> s = new Dictionary<string, object>();

                                foreach (string sKey in charaNode[i][key].AsObject.GetKeys())
                                {

                                    s.Add(sKey, charaNode[i][key][sKey].AsInt);
                                }
                                dic.Add(key, s);
                            }
                            else
                            {

                                dic.Add(key, charaNode[i][key].AsInt);
                            }
                        }

                        Enemy enemy = Enemy.Create(dic);
                        battle.enemys.Add(enemy);

                    }
                }
                else
                {
                    battle.enemys.Clear();
                }

                //プレイヤー情報
                if (item["player"] != null)
                {

                    // The opponent is replaced only when the node carries one.
                    battle.player = new OtherPlayer(item["player"]);
                }
                //マナ報酬
                if (item["reward_mana"] != null)
                {
                    battle.rewardMana = item["reward_mana"].AsInt;
                }
                //トークン報酬
                if (item["reward_token"] != null)
                {
                    battle.rewardToken = item["reward_token"].AsInt;
                }
                //現在の進行度をプレイ可能状態に

                //既読に
                battle.status = Status.UNREACHED;
                // Status starts as UNREACHED. A defeated battle becomes DISABLE only while
                // isRewarded is set; otherwise the battle whose id equals progress becomes ENABLE.
                // For example, after claiming battle 3, progress is 4, so battle 4 is ENABLE and a
                // defeated battle 3 is DISABLE.
                if (isRewarded && battle.isDefeat)
                {
                    battle.status = Status.DISABLE;
                }
                ///プレイ可能に
                else if (progress == battleId)
                {
                    battle.status = Status.ENABLE;
                }

            }
        }

        public void Dispose()
        {
        }

        public enum MODE
        {
            NORMAL = 0,
            HARD,
        }

        public enum Status
        {
            UNREACHED = 0,
            ENABLE,
            DISABLE,

        }

        public enum ItemType
        {
            //敵
            ENEMY = 0,
            //ノーマル宝箱
            TRESURE_NORMAL = 1,
            //パープル宝箱
            TRESURE_PURPLE = 2,
            //ゴールド宝箱
            TRESURE_GOLD = 3,

        }
    }
}
