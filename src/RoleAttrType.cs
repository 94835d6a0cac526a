/// <summary>
/// Implicit values run Grade 0 to Ranking 3; reordering changes them.
/// </summary>
public enum RoleAttrType {
    /// <summary>
    /// 等级
    /// </summary>
    Grade,
    /// <summary>
    /// 经验
    /// </summary>
    Exp,
    /// <summary>
    /// 称号
    /// </summary>
    Title,
    /// <summary>
    /// 排名
    /// </summary>
    Ranking
}
