/*
 * Reward popup showing one icon and one count text, set through SetShowMsg, whose text defaults to
 * the literal "Null". The close and exit buttons both pop it. Start moves it to the last sibling
 * and triggers the advert SDK action. Each enter plays the reward sound and raises it again.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using UnityEngine.UI; public class RewardPanel : BasePanel  {    public Button closeBtn;    public Button exitBtn;    public Image iconImg;    public Text countTxt;    CanvasGroup canvasGroup;    void Awake()    {        Init();    }    void Init()    {        if (closeBtn != null)        {            closeBtn.onClick.AddListener(OnCloseBtn);        }        exitBtn.onClick.AddListener(this.OnCloseBtn);        canvasGroup = GetComponent<CanvasGroup>();    }
    private void Start()
    {
        SetChildIndex();
        SDKTool.Instance.SDKAction(SDKActionType.Advert, PanelType.MainPanel, true);
    }
    private void SetChildIndex()
    {
        int parentCount = this.transform.parent.childCount;
        transform.SetSiblingIndex(parentCount - 1); //设置当前panel在最前端显示
    }
    public override void OnEnter()    {        if (canvasGroup != null)        {            canvasGroup.blocksRaycasts = true;            canvasGroup.alpha = 1f;        }
        audioMng.PlayAudioEffect(MusicType.GetReward);
        // Start raises the panel only once, so it is raised again here on every entry as the last
        // sibling.
        this.SetChildIndex();
    }    public override void OnPause()    {        if (canvasGroup != null)        {            canvasGroup.blocksRaycasts = false;        }    }    public override void OnResume()    {        if (canvasGroup != null)        {            canvasGroup.blocksRaycasts = true;            canvasGroup.alpha = 1f;        }    }    public override void OnExit()    {        if (canvasGroup != null)        {            canvasGroup.blocksRaycasts = false;            canvasGroup.alpha = 0f;        }    }    public void SetShowMsg(Sprite sprite,string msg= "Null")    {        iconImg.sprite = sprite;        countTxt.text = msg;    }    private void OnCloseBtn()    {        uiMng.PopPanel();    }
    }
