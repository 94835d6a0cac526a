/// <summary>
/// 提示面板确认后的行为
/// </summary>
public enum ActionType
{
    None,
    ExitBattle,//离开战斗
}
