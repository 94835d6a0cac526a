/*
 * Runs the end-of-battle result screen. OnEnter slides the panel down from y 2600 over
 * doTweemTime, starts an advert when the slide ends, and calls ShowInit. ShowInit picks a win or
 * lose banner, checks the player's live time, HP and kill count against the stage limits, and on a
 * win lights one star per limit met. After doTweemTime + 0.2 s, a timer wires the buttons, stores
 * pass and first-clear reward data on a win, settles tasks and pauses the game. Both button
 * handlers resume the game before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DebugTool;
using System;
using UnityTools.Data;

/// <summary>
/// 结算界面
/// </summary>
public class CastPanel : BasePanel
{
    public Button MainBtn;
    public Button ContinueBtn;
    public Image advertIcon;
    float doTweemTime = 1f;
    StageData stageData { get { return UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.dataMng.stageData; } }
    TaskData taskData { get { return UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.dataMng.taskData; } }
    TaskSystem taskSystem { get { return UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.gameMng.taskSystem; } }
    StageSystem stageSystem { get { return UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.gameMng.stageSystem; } }
    CharacterManager chaMng { get { return UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.characterMng; } }
    BattleSystem battleSystem { get { return UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.gameMng.battleSystem; } }
    Player _player;
    #region 打开，暂停，恢复，关闭面板等虚方法的重载
    //打开面板
    public override void OnEnter()
    {
        // Starts 2600 local units above center so the tween can bring it down to 0.
        transform.localPosition = new Vector3(0, 2600);
        transform.DOLocalMoveY(0, doTweemTime).OnComplete(()=> {
            UnityTools.Base.UnityInstanceBase<AdvertTool>.Instance.WatchAdvert();
        });
        ShowInit();
    }
    //暂停面板
    public override void OnPause()
    {
    }
    //恢复面板
    public override void OnResume()
    {
    }
    //关闭面板
    public override void OnExit()
    {

    }
    #endregion

    /// <summary>
    /// 点击广告icon后触发
    /// </summary>
    void AdvertIconClick()
    {
        uiMng.PushPanel(PanelType.AdvertPanel);
    }

    public void Start()
    {
        ///没有广告链接的话就不显示
        advertIcon.GetComponent<Button>().onClick.AddListener(AdvertIconClick);
        if (MediaTool.Instance.UrlModel != null && MediaTool.Instance.UrlModel.data != null)
        {
            Debuger.LogError("显示广告icon");
            UnityTools.Base.UnityInstanceBase<WwwTool>.Instance.SetAdvertIcon(advertIcon);
            advertIcon.gameObject.SetActive(true);
            // Loop count -1 keeps the icon shaking for as long as it is shown.
            advertIcon.transform.DOShakeRotation(1, 20, 10, 90, true).SetLoops(-1);
        }
        else
        {
            advertIcon.gameObject.SetActive(false);
            Debuger.LogError("不显示广告icon");
        }
        UnityTools.Base.UnityInstanceBase<SDKTool>.Instance.SDKAction(SDKActionType.Advert, PanelType.CastPanel, true);
    }
    /// <summary>
    /// 显示初始化
    /// </summary>
    void ShowInit()
    {
        bool isWin = battleSystem.IsWin;
        if (isWin)
        {
            transform.Find("Root/StartBack").GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/CastIcon/Win");
        }
        else
        {
            transform.Find("Root/StartBack").GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/CastIcon/Lose");
        }
        StageModel stageModel = stageData.GetStageMsg(MediaTool.Instance.ID);
        int LockTime = stageModel.LockTime;
        int LockHp = stageModel.LockHp;
        int LockCount = stageModel.LockCount;
        bool timeBool = false;
        bool hpBool = false;
        bool countBool = false;
        _player = chaMng.GetPlayer() as Player;
        // Passing needs live time at or below the limit, e.g. 80 against 90 passes; HP and kills
        // must instead reach their limits.
        if (_player.liveTime <= LockTime)
        {
            Debuger.LogWarning("显示时间限定通过");
            timeBool = true;
        }
        if (_player.CurrAttr.Hp >= LockHp)
        {
            Debuger.LogWarning("显示血量限定通过");
            hpBool = true;
        }
        int killCount = 0;
        killCount = _player.MkillCount;
        if (killCount >= LockCount)
        {
            Debuger.LogWarning("显示击杀数限定通过");
            countBool = true;
        }
        // Stars count only on a win, e.g. time and kills met but not HP gives 2, which enables
        // Start01 and Start02.
        int star = 0;
        if (isWin)
        {
            if (timeBool)
            {
                transform.Find("ShowData/ShowPassUI/TimeTxt/UpRight").gameObject.SetActive(true);
                star += 1;
            }
            if (hpBool)
            {
                transform.Find("ShowData/ShowPassUI/HpTxt/MidRight").gameObject.SetActive(true);
                star += 1;
            }
            if (countBool)
            {
                transform.Find("ShowData/ShowPassUI/KilledTxt/DownRight").gameObject.SetActive(true);
                star += 1;
            }
            for (int i = 1; i <= star; i++)
            {
                transform.Find("Root/StartBack/Start0" + i).gameObject.SetActive(true);
            }
        }
        ///只有胜利才能推送更新关卡数据
        UnityTools.Base.UnityInstanceBase<TimerTool>.Instance.Invoke(doTweemTime + 0.2f, () =>
        {
            MainBtn.onClick.AddListener(MainBtnClick);
            ContinueBtn.onClick.AddListener(ContinueBtnClick);
            if (isWin)
            {
                // The reward panel appears only when the current stage ID is above the stored pass
                // count.
                int OldID = stageData.GetPassStageCount();
                if (OldID < MediaTool.Instance.ID)
                {
                    Debuger.Log("我执行显示通关了------");
                    PushRewardPanel(MediaTool.Instance.ID);
                }
                stageSystem.SetStagePassMsg(MediaTool.Instance.ID, timeBool, countBool, hpBool);
            }

            // Tasks are settled on both win and loss, and the game is then paused; both buttons
            // resume it first.
            taskSystem.TaskCast(_player);
            UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.PauseGame();
        },false);

    }

    /// <summary>
    /// 第一次通关  单独推送奖励
    /// 这里的Id是关卡的Id
    /// </summary>
    /// <param name="stageId"></param>
    void PushRewardPanel(int stageId)
    {
        // An award flag of "1" for ID 1001 means this stage's reward was already shown.
        bool isGet = stageData.GetStageAwardId(stageId,1001) == "1" ? true : false;
        if (isGet) { return; }
        StageModel stageStroage = stageData.GetStageMsg(stageId);//获得关卡的数据
        // AwardGroup holds "type-amount" pairs joined by '|'; the loop breaks after the first
        // pair, so only that award gets a RewardPanel.
        string[] awards = stageStroage.AwardGroup.Split(new char[] { '|' });//获得奖励的组合   里面包含了类型和数量
        foreach (var award in awards)
        {
            string[] msg = award.Split(new char[] { '-' });
            CapitalType capitalType = (CapitalType)int.Parse(msg[0]);//奖励类型
            int capitalValue = int.Parse(msg[1]);//奖励数量
            Sprite sprite = Resources.Load<Sprite>("Icon/CapitalIcon/" + capitalType);
            RewardPanel reward = uiMng.PushPanel(PanelType.RewardPanel) as RewardPanel;
            reward.SetShowMsg(sprite, capitalValue.ToString());
            break;
        }
    }
    /// <summary>
    /// 点击返回主界面
    /// </summary>
    void MainBtnClick()
    {
        UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.ResumeGame();
        UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.LoadingScene(SceneType.MainScene, 2.6f);
    }
    /// <summary>
    /// 点击继续挑战按钮
    /// </summary>
    void ContinueBtnClick()
    {
        UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.ResumeGame();
        if (battleSystem.IsWin)
        {
            int nextId = MediaTool.Instance.ID;
            // Stage IDs below 24 advance to the next stage; 24 or above returns to the main scene
            // with a completion message. A loss reloads the battle with the same ID.
            if (nextId < 24)   //挑战的关卡
            {
                MediaTool.Instance.ID += 1;
                UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.LoadingScene(SceneType.BattleScene, 2.6f);
            }
            else    //通关啦
            {
                UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.LoadingScene(SceneType.MainScene, 2.6f);
                MessageTool.ShowMessage("恭喜你，您已经通关了", ColorType.White);
                audioMng.PlayAudioEffect(MusicType.GetReward);
            }
        }
        else
        {
            UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.LoadingScene(SceneType.BattleScene, 2.6f);
        }
    }
}
