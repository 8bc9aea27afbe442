/*
 * Defines the abstract base that each kind of battle derives from. Most stage hooks take an
 * optional parameter dictionary, and skill data is awaited as a coroutine. Dispose releases
 * whatever the battle holds, and the battle id and the readyForStart flag are plain public fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Saga
{
    /// <summary>What a kind of battle does around the fight; the battle scene drives it.</summary>
    public abstract class BattleProcess : IDisposable
    {
        public int battleId;
        public bool readyForStart;

        public abstract void Dispose();
        public abstract void BattleStart(Dictionary<string, object> _params = null);
        public abstract IEnumerator WaitForLoadSkillData();
        public abstract Dictionary<string, object> GetBattleData();
        public abstract void BattleEnd(Dictionary<string, object> _params = null);
        public abstract void WaveEnd(Dictionary<string, object> _params = null);
        public abstract void BattleResultEnd(Dictionary<string, object> _params = null);
        public abstract void BackScene();
    }
}
