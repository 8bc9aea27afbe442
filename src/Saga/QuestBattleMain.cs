using System.Collections;
using System.Collections.Generic;

namespace Saga
{
    /// <summary>
    /// The QUEST_BATTLE scene: drives the battle process of the scene data's battle id through
    /// start, fight, end and result, then back.
    /// </summary>
    public class QuestBattleMain : SceneMainBase
    {
        public const int CRUSADE_BATTLE_ID = 4;
        private BattleProcess process;

        public override string GetTutorialName()
        {
            return "quest_battle";
        }

        protected override void Start()
        {
            base.Start();
            StartCoroutine(Battle());
        }

        private IEnumerator Battle()
        {
            var data = SceneManager.Instance.LoadSceneData(SceneManager.SceneId.QUEST_BATTLE) as Dictionary<string, object>;
            if ((int)data["battleId"] != CRUSADE_BATTLE_ID)
            {
                yield break;
            }
            process = new CrusadeBattleProcess();
            process.BattleStart(data);
            while (!process.readyForStart)
            {
                yield return null;
            }
            yield return process.WaitForLoadSkillData();
            var battleData = process.GetBattleData();
            // Without a party there is no fight: the process's MessageBox leads back.
            if (battleData["party"] == null)
            {
                yield break;
            }
            process.BattleEnd(BattleStandIn.Fight(battleData));
            while (!process.readyForStart)
            {
                yield return null;
            }
            process.BattleResultEnd();
            process.BackScene();
        }

        public override void Dispose()
        {
            process?.Dispose();
            base.Dispose();
        }
    }
}
