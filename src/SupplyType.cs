/// <summary>
/// 补给类型
/// </summary>
public enum SupplyType
{
    /// <summary>
    /// None is 0, the default for an unset SupplyType field.
    /// </summary>
    None,
    Ball,//球
    Hp,//体力
    Def,//防御
    Atk,//攻击力
}
