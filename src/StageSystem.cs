/*
 * Saves a stage's pass flags for time, kill count and health. It then grants the first-clear
 * reward only if that stage is not yet marked as rewarded, and marks it.
 */
using UnityTools.Data;

/// <summary>
/// 关卡系统: 保存通关记录, 首次通关发放奖励
/// </summary>
public class StageSystem
{
    StageData stageData { get { return GameFacade.Instance.dataMng.stageData; } }
    CapitalData capitalData { get { return GameFacade.Instance.dataMng.capitalData; } }

    public void SetStagePassMsg(int id, bool timeBool, bool countBool, bool hpBool)
    {
        PrefsTool.SetStagePassMsg(id, timeBool ? 1 : 0, countBool ? 1 : 0, hpBool ? 1 : 0);
        if (PrefsTool.GetStageAwardId(id) == "1") { return; }
        // AwardGroup: "类型-数量|类型-数量"
        StageModel stageModel = stageData.GetStageMsg(id);
        foreach (string award in stageModel.AwardGroup.Split('|'))
        {
            // Each entry is a type number and an amount: '2-50' adds 50 of CapitalType 2, which is
            // Diamond.
            string[] msg = award.Split('-');
            capitalData.SetPlayerCapital(true, (CapitalType)int.Parse(msg[0]), int.Parse(msg[1]));
        }
        PrefsTool.SetStageAwardId(id, true);
    }
}
