/*
 * Forwards the first advert entry held by MediaTool to the SDK tool when the open button is
 * clicked, passing this panel's type, true, and the advert's id and Android package. The close
 * button pops this panel off the UI stack. The four panel hooks switch the CanvasGroup between
 * three states: shown and clickable, paused (still visible but ignoring clicks), and hidden. If no
 * CanvasGroup is attached, the hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 广告面板: 打开第一条广告
/// </summary>
public class AdvertPanel : BasePanel
{
    public Button closeBtn;
    public Button openBtn;
    CanvasGroup canvasGroup;

    void Awake()
    {
        if (closeBtn != null)
        {
            closeBtn.onClick.AddListener(OnCloseBtn);
        }
        // openBtn has no null check, so it must be assigned, while closeBtn may be left empty.
        openBtn.onClick.AddListener(OnOpenBtn);
        canvasGroup = GetComponent<CanvasGroup>();
    }
    public override void OnEnter()
    {
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1f;
        }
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
    }
    private void OnOpenBtn()
    {
        // Index 0 needs the URL data list to hold at least one entry; an empty list throws here.
        UrlData advert = MediaTool.Instance.UrlModel.data[0];
        SDKTool.Instance.SDKAction(SDKActionType.OpenURLAdvert, PanelType.AdvertPanel, true, advert.id, advert.android_package);
    }
    private void OnCloseBtn()
    {
        uiMng.PopPanel();
    }
}
