/// <summary>
/// 玩家资产数据
/// </summary>
public class CapitalData
{
    /// <summary>
    /// Amounts are stored per user through PrefsTool; callers that omit userId get 1001.
    /// </summary>
    public int GetPlayerCapital(CapitalType type, int userId = 1001)
    {
        return PrefsTool.GetPlayerCapital(type, userId);
    }

    /// <summary>
    /// 增加或消耗资产,余额不足时返回false
    /// </summary>
    public bool SetPlayerCapital(bool isAdd, CapitalType type, int count, int userId = 1001)
    {
        return PrefsTool.SetPlayerCapital(isAdd, type, count, userId);
    }
}
