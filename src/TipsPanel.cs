/*
 * A confirmation dialog on the panel stack. SetShowTxt sets the message and the action for OK.
 * Entering brings the dialog to the front and pauses the game, and exiting hides it and resumes
 * the game.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示面板: 确认后执行 ActionType 的行为, 取消则关闭; 打开时游戏暂停
/// </summary>
public class TipsPanel : BasePanel
{
    public Button okBtn;
    public Button cancelBtn;
    public Text showTxt;
    CanvasGroup canvasGroup;
    ActionType actionType;
    void Awake()
    {
        Init();
    }
    void Init()
    {
        okBtn.onClick.AddListener(OnOkBtn);
        cancelBtn.onClick.AddListener(OnCancelBtn);
        canvasGroup = GetComponent<CanvasGroup>();
    }
    /// <summary>
    /// Unlike the other panels, none of this class's state methods call their BasePanel base.
    /// </summary>
    public override void OnEnter()
    {
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1f;
        }
        int parentCount = this.transform.parent.childCount;
        // The last sibling draws on top within its parent, so the dialog covers panels created
        // earlier under the same Canvas.
        transform.SetSiblingIndex(parentCount - 1); //设置当前panel在最前端显示
        GameFacade.Instance.PauseGame();
    }
    public override void OnPause()
    {
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = false;
        }
    }
    public override void OnResume()
    {
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1f;
        }
    }
    public override void OnExit()
    {
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = false;
            canvasGroup.alpha = 0f;
        }
        GameFacade.Instance.ResumeGame();
    }
    public void SetShowTxt(string text, ActionType actionType)
    {
        showTxt.text = text;
        this.actionType = actionType;
    }
    private void OnOkBtn()
    {
        switch (actionType)
        {
            case ActionType.ExitBattle:
                // The game must be resumed here because this path loads a scene instead of popping
                // the panel. UIManager clears its stack on the scene load, so OnExit does not run.
                GameFacade.Instance.ResumeGame();
                GameFacade.Instance.LoadingScene(SceneType.MainScene);
                break;
            default:
                uiMng.PopPanel();
                break;
        }
    }
    private void OnCancelBtn()
    {
        uiMng.PopPanel();
    }
}
