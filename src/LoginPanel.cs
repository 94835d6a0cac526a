/*
 * Runs the login screen on the UI panel stack. Awake wires the optional close button and the login
 * button and starts background track Bgm02. Each lifecycle override calls the base version and
 * then sets the CanvasGroup: it blocks raycasts at full alpha when entered or resumed, stops
 * blocking when paused, and is hidden when exited. Login loads the main scene; the close button
 * pops the top panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DebugTool;

/// <summary>
/// 登陆界面
/// </summary>
public class LoginPanel : BasePanel
{
    public Button closeBtn;
    public Button loginBtn;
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
        if (closeBtn != null)
        {
            closeBtn.onClick.AddListener(OnCloseBtn);
        }
        canvasGroup = GetComponent<CanvasGroup>();
        loginBtn.onClick.AddListener(OnLoginClick);
        // The background track starts in Awake, whether or not the panel is ever entered.
        audioMng.PlayBGAudio(MusicType.Bgm02);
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
    /// <summary>
    /// 点击进入主界面
    /// </summary>
    void OnLoginClick()
    {
        // Goes through the game facade's scene loading with a loading time of 1.
        UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.LoadingScene(SceneType.MainScene, 1);
    }
    private void OnCloseBtn()
    {
        uiMng.PopPanel();
    }
}
