/*
 * Revive prompt used during battle. Entering it moves it on top, pauses the game in the battle
 * scene and shows it, and exiting reverses all three. Declining resumes the game, pops the panel
 * and kills the player. The watch button sends IsCanWatch to the ad object and, 150 frames later,
 * IsWatchOver. The public callbacks of those names either restore the player or kill it.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using UnityEngine.UI; using System;
using System.Timers;
using DebugTool;

/// <summary>
/// Each property resolves through GameFacade on access; player uses "as", so it is null when the
/// character manager returns a non-Player.
/// </summary>
public class RelivePanel : BasePanel  {    public Button closeBtn;    public Button noBtn;    public Button okBtn;    public Button watchOverBtn;    CanvasGroup canvasGroup;    ScenesManager scenesMng { get { return GameFacade.Instance.scenesMng; } }    BattleSystem battleSystem { get { return GameFacade.Instance.gameMng.battleSystem; } }    StoreSystem storeSystem { get { return GameFacade.Instance.gameMng.storeSystem; } }    Player player { get { return GameFacade.Instance.characterMng.GetPlayer() as Player; } }
    /// <summary>
    /// htimer grows by the fixed mDtime once per frame, not by real time: 3.0 / 0.02 gives 150
    /// frames before IsWatchOver is sent.
    /// </summary>
    private float timer = 3.0f;
    private float htimer = 0;
    private float mDtime = 0.02f;
    /// <summary>
    /// Set by WatchOverTest and cleared by Update once the frame count is reached.
    /// </summary>
    private bool isOk=false;
    private void Awake()
    {
        Init();
    }
    private void SetChildIndex()
    {
        int parentCount = this.transform.parent.childCount;
        transform.SetSiblingIndex(parentCount - 1); //设置当前panel在最前端显示
    }
    void Init()
    {
        if (closeBtn != null)
        {
            closeBtn.onClick.AddListener(OnCloseBtn);
        }
        noBtn.onClick.AddListener(this.OnCloseBtn);

        canvasGroup = GetComponent<CanvasGroup>();
        okBtn.onClick.AddListener(this.OnOkBtn);
        watchOverBtn.onClick.AddListener(WatchOverTest);

    }
    private void WatchOverTest()
    {
       GameObject send= GameObject.Find("AdvertTool(Instance)");
        isOk = true;
        send.SendMessage("IsCanWatch", "true");
    }
    private void Update()
    {
        if (isOk)
        {
            htimer += mDtime;
            if (htimer >= timer)
            {
                GameObject send = GameObject.Find("AdvertTool(Instance)");
                send.SendMessage("IsWatchOver", "true");
                // Resetting both values lets a later click start a fresh 150-frame count.
                htimer = 0;
                isOk = false;
            }
        }
    }

    public override void OnEnter()
    {
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1f;
        }
        SetChildIndex();                //处理显示优先值
        if (scenesMng.sceneType == SceneType.BattleScene)
        {
            // The game pauses only in the battle scene; elsewhere the panel shows while the game
            // keeps running.
            GameFacade.Instance.PauseGame();
        }
        this.gameObject.SetActive(true);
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
        // Undoes OnEnter: clears the player's flag, resumes the game and deactivates the object.
        player.isPushRelivePanel = false;
        Debuger.LogWarning("我执行了。。。。。。。。。。？？？？？？？？");
        GameFacade.Instance.ResumeGame();
        this.gameObject.SetActive(false);
    }

    private void OnCloseBtn()
    {
        // Declining counts as a used relive: reliveIndex rises by one before Die runs.
        GameFacade.Instance.ResumeGame();
        uiMng.PopPanel();
        player.reliveIndex++;
        player.Die();

    }
    public void OnOkBtn()
    {

    }
    //回调的方法--->看广告之间判断广告是否可以观看
    public void IsCanWatch(bool boo = true)
    {
        // True does nothing and leaves the prompt open. False ends it: the game resumes, the panel
        // pops and the player dies, without touching reliveIndex.
        if (boo)
        {
        }
        else
        {
            GameFacade.Instance.ResumeGame();
            uiMng.PopPanel();
            player.Die();
            MessageTool.ShowMessage("无法观看广告");
        }
    }
    //回调方法---->监听观看广告是否结束
    public void IsWatchOver(bool isOver)
    {
        if (isOver)
        {
            // Reviving restores current HP and the four big and bomb capacities to their
            // configured values, and fills the battle panel's player bar to 1.0.
            player.CurrAttr.Hp= player.ConfigAttr.Hp;
            player.CurBigBCap = player.ConfBigBCap;
            player.CurBigSCap = player.ConfBigSCap;
            player.CurBombBCap = player.ConfBombBCap;
            player.CurBombSCap = player.ConfBombSCap;
            uiMng.GetPanel<BattlePanel>(PanelType.BattlePanel).SetPlayerFillImg(1.0f);
            GameFacade.Instance.ResumeGame();
            uiMng.PopPanel();
            MessageTool.ShowMessage("复活成功");
        }
        else
        {
            GameFacade.Instance.ResumeGame();
            uiMng.PopPanel();
            player.Die();
            MessageTool.ShowMessage("广告没有观看完成");
        }
        // Runs for both outcomes, so a completed watch and a failed watch each use one relive.
        player.reliveIndex++;
    }
}
