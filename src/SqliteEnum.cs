/// <summary>
/// 数据库操作类型
/// </summary>
public enum SqliteEnum
{
    /// <summary>
    /// Create is 0, the default for an unset operation field.
    /// </summary>
    Create,
    Select,
    Insert,
    Update,
    Delete
}
