/*
 * Runs a purchase panel driven by the UI manager's panel stack. Each lifecycle override calls the
 * base version and then sets the CanvasGroup. After entering or resuming, the panel blocks
 * raycasts at full alpha; while paused it stays visible but stops blocking; after exiting it is
 * hidden and stops blocking. The optional close button pops the top panel from the stack.
 */
using UnityEngine;
using UnityEngine.UI;
using DebugTool;
/// <summary>
/// 购买面板
/// </summary>
public class BuyPanel : BasePanel
{
    public Button closeBtn;
    CanvasGroup canvasGroup;
    private void Awake()
    {
        Init();
    }
    /// <summary>
    /// 初始化组件
    /// </summary>
    private void Init()
    {
        // The close button is optional; without it the panel must be popped elsewhere.
        if (closeBtn != null)
        {
            closeBtn.onClick.AddListener(OnCloseBtn);
        }
        // Fetched after the listener is wired; the lifecycle methods skip CanvasGroup changes
        // while this is null.
        canvasGroup = GetComponent<CanvasGroup>();
    }



    #region 打开，暂停，恢复，关闭面板等虚方法的重载
    //打开面板
    public override void OnEnter()
    {
        base.OnEnter();
        if (canvasGroup != null)
        {
            //打开画布开启射线检测
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1;
        }
    }
    //暂停面板
    public override void OnPause()
    {
        base.OnPause();
        if (canvasGroup != null)
        {
            //禁用射线检测
            canvasGroup.blocksRaycasts = false;
        }
    }
    //恢复面板
    public override void OnResume()
    {
        base.OnResume();
        if (canvasGroup != null)
        {
            //开启射线检测
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1;
        }
    }
    //关闭面板
    public override void OnExit()
    {
        base.OnExit();
        if (canvasGroup != null)
        {
            //禁用射线检测
            canvasGroup.blocksRaycasts = false;
            canvasGroup.alpha = 0;
        }
    }
    #endregion
    private void OnCloseBtn()
    {
        uiMng.PopPanel();
    }
}
