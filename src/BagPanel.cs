/*
 * A closable bag panel whose hooks first call the base and then set its CanvasGroup. Entering or
 * resuming shows the panel and takes clicks, pausing only stops clicks, and exiting hides it and
 * stops clicks.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包面板
/// </summary>
public class BagPanel : BasePanel
{
    public Button closeBtn;
    CanvasGroup canvasGroup;

    void Awake()
    {
        Init();
    }
    void Init()
    {
        if (closeBtn != null)
        {
            closeBtn.onClick.AddListener(OnCloseBtn);
        }
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1f;
        }
    }
    public override void OnPause()
    {
        base.OnPause();
        if (canvasGroup != null)
        {
            // Alpha is left as it is, so a paused panel stays visible under the panel pushed over
            // it.
            canvasGroup.blocksRaycasts = false;
        }
    }
    public override void OnResume()
    {
        base.OnResume();
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1f;
        }
    }
    public override void OnExit()
    {
        base.OnExit();
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = false;
            canvasGroup.alpha = 0f;
        }
    }
    private void OnCloseBtn()
    {
        uiMng.PopPanel();
    }
}
