using UnityEngine;

/// <summary>
/// Sqlite数据库辅助类
/// </summary>
public class SqliteTool : ClassInstanceBase<SqliteTool>
{
}
