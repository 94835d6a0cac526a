/// <summary>
/// 装备类型
/// </summary>
public enum EquipType
{
    Big,//大雪球
    Bomb,//炸弹
}
