/*
 * Confirm-quit dialog that MainPanel pushes on Escape. Ok quits the application; No resets
 * MainPanel's quitIndex and pops the panel. Entering or resuming moves it to the last sibling, and
 * Start triggers the advert SDK action.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using UnityEngine.UI; public class QuitPanel : BasePanel  {    public Button Ok, No; CanvasGroup canvasGroup;
    void Awake()    {        Ok.onClick.AddListener(OkBtnClick);        No.onClick.AddListener(NoBtnClick);        canvasGroup = GetComponent<CanvasGroup>();    }

    private void Start()
    {
        SDKTool.Instance.SDKAction(SDKActionType.Advert, PanelType.MainPanel, true);
    }

    public override void OnEnter()    {        base.OnEnter();        if (canvasGroup != null)        {            canvasGroup.blocksRaycasts = true;            canvasGroup.alpha = 1f;        }
        // Moving to index childCount - 1 makes this the last sibling, which Unity UI draws over
        // earlier ones; with 5 children it becomes index 4.
        int parentCount = this.transform.parent.childCount;
        transform.SetSiblingIndex(parentCount - 1); //设置当前panel在最前端显示
    }    public override void OnPause()    {        base.OnPause();        if (canvasGroup != null)        {            canvasGroup.blocksRaycasts = false;        }    }    public override void OnResume()    {        base.OnResume();        if (canvasGroup != null)        {            canvasGroup.blocksRaycasts = true;            canvasGroup.alpha = 1f;        }
        int parentCount = this.transform.parent.childCount;
        transform.SetSiblingIndex(parentCount - 1); //设置当前panel在最前端显示
    }    public override void OnExit()    {        base.OnExit();        if (canvasGroup != null)        {            canvasGroup.blocksRaycasts = false;            canvasGroup.alpha = 0f;        }    }    void OkBtnClick()    {        Application.Quit();    }    void NoBtnClick()    {
        // Without this reset, quitIndex would stay at 1 and MainPanel.Update would keep ignoring
        // Escape.
        MainPanel main= uiMng.GetPanel<MainPanel>(PanelType.MainPanel);
        main.quitIndex = 0;
        uiMng.PopPanel();    }
    }
