/// <summary>
/// 阵营
/// </summary>
public enum SideType
{
    /// <summary>
    /// None is 0, so an unassigned side reads as no side.
    /// </summary>
    None,//无
    Blue,//蓝
    Red,//红
    Neutral,//中
}
