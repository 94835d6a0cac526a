/// <summary>
/// 任务类型
/// </summary>
public enum TaskType
{
    /// <summary>
    /// None is 0, so an unset task type reads as None.
    /// </summary>
    None,//没有
    Kill,//击杀
    Stage,//显示关卡
    EndLess,//消灭
    Login,//登录
}
