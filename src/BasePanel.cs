/*
 * Base for UI panels: each panel overrides the four empty hooks, and the two properties fetch the
 * managers from the GameFacade singleton on every access.
 */
using UnityEngine;

/// <summary>
/// 面板基类
/// </summary>
public class BasePanel : MonoBehaviour
{
    protected UIManager uiMng { get { return GameFacade.Instance.uiMng; } }
    protected AudioManager audioMng { get { return GameFacade.Instance.audioMng; } }

    //打开面板
    public virtual void OnEnter()
    {
    }
    //暂停面板
    public virtual void OnPause()
    {
    }
    //恢复面板
    public virtual void OnResume()
    {
    }
    //关闭面板
    public virtual void OnExit()
    {
    }
}
