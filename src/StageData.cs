/*
 * Reads stage configs by parsing Config/Stage again on each lookup, returning the one with the
 * given id or null. Pass counts and award flags come from PrefsTool.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityTools.Data;

/// <summary>
/// 关卡数据
/// </summary>
public class StageData
{
    public StageModel GetStageMsg(int id)
    {
        string text = Resources.Load<TextAsset>("Config/Stage").text;
        return JsonMapper.ToObject<List<StageModel>>(text).Find(stage => stage.ID == id);
    }

    public int GetPassStageCount()
    {
        return PrefsTool.GetPassStageCount();
    }

    public string GetStageAwardId(int stageId, int userId)
    {
        return PrefsTool.GetStageAwardId(stageId, userId);
    }
}
