/// <summary>
/// 资产类型,数值即配置里的奖励类型
/// </summary>
public enum CapitalType
{
    None,
    Gold,
    Diamond,
    Coupon,
}
