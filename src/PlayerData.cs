/// <summary>
/// 玩家数据
/// </summary>
public class PlayerData
{
}
