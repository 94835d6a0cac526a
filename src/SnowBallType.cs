/// <summary>
/// 雪球类型
/// </summary>
public enum SnowBallType
{
    /// <summary>
    /// None is 0, the default for an unset SnowBallType field.
    /// </summary>
    None,//没有
    Small,
    Normal,
    Big,
    Bomb
}
