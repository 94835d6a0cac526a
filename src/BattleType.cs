/// <summary>
/// 战斗模式: 0 为挑战(关卡)模式
/// </summary>
public enum BattleType
{
    Challenge,//挑战
    EndLess,//无尽
}
