using UnityEngine;

/// <summary>
/// 场景类型
/// </summary>
public enum SceneType
{
    /// <summary>
    /// 初始场景
    /// </summary>
    InitScene = 0,

    /// <summary>
    /// 登录场景
    /// </summary>
    LoginScene = 1,

    /// <summary>
    /// 主界面场景
    /// </summary>
    MainScene = 2,

    /// <summary>
    /// 战斗场景
    /// </summary>
    BattleScene = 3,
}
