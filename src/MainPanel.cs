/*
 * Drives the main menu panel. Awake wires each button to a handler and starts background music;
 * most handlers push another panel onto the uiMng stack. Start binds the banner and video ads, and
 * shows a shaking ad icon only when URL data exists. The lifecycle overrides toggle the
 * CanvasGroup, and entering or resuming refreshes the diamond count. Escape opens the quit panel
 * once, guarded by quitIndex, which the quit panel's No button sets back to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using DebugTool;

public class MainPanel : BasePanel {
    /// <summary>
    /// Optional: Init binds it only when it is assigned, while every other button must be set in
    /// the Inspector.
    /// </summary>
    public Button closeBtn;

    CanvasGroup canvasGroup;
    public Button bagBtn;
    public Button storeBtn;
    public Button advertBtn;
    public Button taskBtn;
    public Button stageBtn;
    public Button endLessBtn;

    public Button signBtn;

    public Button settingBtn;
    public Button playerBtn;
    public Button watchOverBtn;
    public Text nameTxt;
    public Text levelTxt;
    public Text goldTxt;
    public Text diamondTxt;
    public Text couponTxt;
    public Image advertIcon;
    public Text realGoldTxt;
    public GameObject setting;
    public GameObject[] setBtns;
    public Button clearBtn;

    /// <summary>
    /// Both properties resolve through GameFacade on each access instead of being cached.
    /// </summary>
    PlayerData playerData { get { return GameFacade.Instance.dataMng.playerData; } }
    CapitalData capitalData { get { return GameFacade.Instance.dataMng.capitalData; } }
    /// <summary>
    /// Starts true, so the first settings click shows the settings object.
    /// </summary>
    private bool isShowSetBtn = true;
    /// <summary>
    /// Escape gate: at 0, Update pushes QuitPanel and raises it to 1, which blocks further pushes
    /// until QuitPanel's No button resets it to 0.
    /// </summary>
    public  int quitIndex = 0;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && quitIndex==0)
        {
            uiMng.PushPanel(PanelType.QuitPanel); 
            ++quitIndex;
        }
    }
        private void Awake()
    {
        Init();
    }
    private void Start()
    {
        PayCardTool.Instance.MainLoadingOK();
        //绑定Banner广告
        if (!MediaTool.Instance.IsSDKMask)
        {
            SDKTool.Instance.SDKAction(SDKActionType.Banner, PanelType.MainPanel, true);
            //绑定视频广告
            if (MediaTool.Instance.MainIndex > 0)
            {
                // Reached only with the SDK mask off and MainIndex above zero; for example, 0
                // leaves only the banner bound.
                SDKTool.Instance.SDKAction(SDKActionType.Advert, PanelType.MainPanel, true);
            }
        }
        // The checks short-circuit, so the icon appears only when UrlModel, its data and at least
        // one entry all exist; otherwise it is hidden.
        if (MediaTool.Instance.UrlModel != null && MediaTool.Instance.UrlModel.data != null && MediaTool.Instance.UrlModel.data.Count > 0)
        {
            Debuger.LogError("显示广告icon");
            WwwTool.Instance.SetAdvertIcon(advertIcon);
            advertIcon.gameObject.SetActive(true);
            // DOTween shake with duration 1, strength 20, vibrato 10, randomness 90 and fade-out;
            // SetLoops(-1) repeats it without end.
            advertIcon.transform.DOShakeRotation(1, 20, 10, 90, true).SetLoops(-1);
        }
        else
        {
            advertIcon.gameObject.SetActive(false);
            Debuger.LogError("不显示广告icon");
        }
    }
    void Init()
    {
        if(closeBtn != null)
        {
            closeBtn.onClick.AddListener(OnCloseBtn);
        }
        // Cached once here; the overrides null-check it, so a panel without a CanvasGroup skips
        // the input and fade toggling.
        canvasGroup = GetComponent<CanvasGroup>();
        bagBtn.onClick.AddListener(()=> { 
            this.OnBtnClick(PanelType.BagPanel);
        });
        storeBtn.onClick.AddListener(() => {
            this.OnBtnClick(PanelType.StorePanel);
        });
        advertBtn.onClick.AddListener(AdvertClick);
        watchOverBtn.onClick.AddListener(WatchOverClick);
        taskBtn.onClick.AddListener(()=> {
            this.OnBtnClick(PanelType.TaskPanel);
        });
        stageBtn.onClick.AddListener(() => {
            this.OnBtnClick(PanelType.StagePanel);
        });
        signBtn.onClick.AddListener(()=> {
            this.OnBtnClick(PanelType.SignPanel);
        });
        settingBtn.onClick.AddListener(SettingBtnClick);
        endLessBtn.onClick.AddListener(this.EndLessClick);
        clearBtn.onClick.AddListener(this.OnClearClick);
        // The icon's GameObject must carry a Button component, because GetComponent is used
        // directly.
        advertIcon.GetComponent<Button>().onClick.AddListener(this.AdvertIconClick);
        audioMng.PlayBGAudio(MusicType.Bgm02);
    }
    private void AdvertIconClick()
    {
        uiMng.PushPanel(PanelType.AdvertPanel);
    }
    private void WatchOverClick()
    {
     // Looks up the ad object by name on each click; SendMessage calls same-named methods on its
     // components with the string "true".
     GameObject send= GameObject.Find("AdvertTool(Instance)");
        send.SendMessage("IsCanWatch", "true");
        // The second message is sent from a callback handed to TimerTool with the value 3, not
        // within this click.
        TimerTool.Instance.Invoke(3, () => {
            send.SendMessage("IsWatchOver", "true");
        });
    }
    private void AdvertClick()
    {
    }
    private void OnClearClick()
    {
        PlayerPrefs.DeleteAll();
    }
    private void SettingBtnClick()
    {
        // Uses the flag and then flips it: the first click shows settings and stores false, and
        // the second click hides it and stores true.
        setting.SetActive(isShowSetBtn);
        isShowSetBtn = !isShowSetBtn;
    }
    /// <summary>
    /// 1 and 2 swap the icons setBtns[0] and setBtns[1] and turn sound off or on; 3 and 4 do the
    /// same for music with [2] and [3]. Any other value does nothing, and setBtns needs four
    /// entries.
    /// </summary>
    public void SetOneClick(int btnIndex)
    {
        switch (btnIndex)
        {
            case 1:
                setBtns[0].SetActive(false);
                setBtns[1].SetActive(true);
                audioMng.SetSound(false);
                break;
            case 2:
                setBtns[1].SetActive(false);
                setBtns[0].SetActive(true);
                audioMng.SetSound(true);
                break;
            case 3:
                setBtns[2].SetActive(false);
                setBtns[3].SetActive(true);
                audioMng.SetBGM(false);
                break;
            case 4:
                setBtns[3].SetActive(false);
                setBtns[2].SetActive(true);
                audioMng.SetBGM(true);
                break;
        }
    }
    public void ShowData()
    {
        // The Diamond capital is written into realGoldTxt on enter and on resume.
        realGoldTxt.text = capitalData.GetPlayerCapital(CapitalType.Diamond).ToString();
    }
    public override void OnEnter()
    {
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1f;
        }
        this.ShowData();

    }
    /// <summary>
    /// Only input is blocked here; alpha stays as it was, so the menu stays visible under the panel
    /// on top.
    /// </summary>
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
        this.ShowData();
    }
    public override void OnExit()
    {
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = false;
            canvasGroup.alpha = 0f;
        }
    }
    private void OnBtnClick(PanelType panelType)
    {
        uiMng.PushPanel(panelType);
    }
    private void EndLessClick()
    {
        DebugTool.Debuger.LogError("进入无尽模式");
        // ID and battleType are set before LoadingScene is called, so both are in place when the
        // load starts.
        MediaTool.Instance.ID = 0;
        MediaTool.Instance.battleType = BattleType.EndLess;
        GameFacade.Instance.LoadingScene(SceneType.BattleScene);
    }
    private void OnCloseBtn()
    {
        uiMng.PopPanel();

    }
}
