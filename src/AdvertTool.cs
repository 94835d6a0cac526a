/*
 * Runs a rewarded-advert flow on Android and hands the result to whichever scene is active.
 * WatchAdvert asks the current Android activity to show an advert. IsWatchOver later receives a
 * "true"/"false" string, parses it, and routes it by scene type. In the main scene a success
 * grants 100 diamonds and shows the reward panel. In the battle scene the result goes to the
 * RelivePanel. The object survives scene loads, and while watchIndex is non-zero, Update counts a
 * 90-second cooldown that sets it back to 0.
 */
using System.Runtime.InteropServices;
using DebugTool;
using UnityEngine;
using UnityTools.Base;

public class AdvertTool : UnityInstanceBase<AdvertTool>
{
    /// <summary>
    /// Cooldown length in seconds; hTimer accumulates elapsed time toward it.
    /// </summary>
    float timer = 90f;
    float hTimer;

    int diamond = 100;
    int watchIndex = 0;// 0 代表可以观看 大于0代表播放中

    ScenesManager scenesMng
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.scenesMng;
        }
    }

    UIManager uiMng
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.uiMng;
        }
    }

    CapitalData capitalData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.capitalData;
        }
    }

    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
        base.Awake();
    }

    //定时器

    private void Update()
    {

        // The timer only runs after ScenesIsCanWatch(true) has raised watchIndex above 0.
        if (watchIndex == 0)
        {
            return;
        }

        // Unscaled time keeps the cooldown running even when Time.timeScale is 0, for example
        // while the game is paused.
        hTimer += Time.unscaledDeltaTime;

        if (hTimer >= timer)
        {
            // Clearing hTimer together with watchIndex means the next cooldown starts again from
            // zero rather than from the leftover time.
            hTimer = 0;
            watchIndex = 0;
        }

    }

    //战斗中复活
    void BattleIsCanWatch(bool boo)
    {
        RelivePanel panel = uiMng.GetPanel<RelivePanel>(PanelType.RelivePanel);
        panel.IsCanWatch(boo);
    }

    //主界面
    void MainIsCanWatch(bool boo)
    {
        if (boo)
        {
        }
        else
        {
            // Only the false case gives feedback, as a short white message.
            MessageTool.ShowMessage("当前无法领取",ColorType.White,.5f,1f);
        }
    }

    void BattleAdvertOver(bool boo)
    {
        RelivePanel panel = uiMng.GetPanel<RelivePanel>(PanelType.RelivePanel);
        panel.IsWatchOver(boo);
    }

    void MainAdvertOver(bool boo)
    {
        if (boo)
        {
            AdvertGold();
        }
        else
        {
            MessageTool.ShowMessage("当前无法领取",ColorType.White,.5f,1f);
        }
    }

    void AdvertGold()//广告元宝
    {
        // Adds the diamond amount (100) with the same true and 1001 arguments that PayCardTool
        // uses for diamond grants.
        capitalData.SetPlayerCapital(true, CapitalType.Diamond, diamond, 1001);

        // The main panel is refreshed before the reward panel is pushed, so the new total is
        // already shown behind it.
        uiMng.GetPanel<MainPanel>(PanelType.MainPanel).ShowData();

        Sprite dSprite = Resources.Load<Sprite>("Icon/CapitalIcon/Diamond");
        (uiMng.PushPanel(PanelType.RewardPanel) as RewardPanel).SetShowMsg(dSprite, diamond.ToString());
    }

    void ScenesIsCanWatch(bool boo)
    {
        if (boo)
        {
            // Each true call raises watchIndex, but Update only tests for non-zero, so one
            // 90-second period resets it to 0 however high it went.
            watchIndex += 1;
        }
        else
        {
            // Scene types other than MainScene and BattleScene fall through with no feedback.
            switch (scenesMng.sceneType)
            {
                case SceneType.MainScene:
                    MainIsCanWatch(false);
                    break;
                case SceneType.BattleScene:
                    BattleIsCanWatch(false);
                    break;
            }
        }
    }

    void ScenesIsWatchOver(bool boo)
    {
        switch (scenesMng.sceneType)
        {
            case SceneType.MainScene:
                MainAdvertOver(boo);
                break;
            case SceneType.BattleScene:
                BattleAdvertOver(boo);
                break;
        }
    }

    //播放广告
    public void WatchAdvert()
    {
        AndroidAdvert();
    }

    void AndroidAdvert()
    {
        AndroidJavaClass jc = null;

        AndroidJavaObject jo = null;

        // UnityPlayer.currentActivity gives the running Android activity, and CallStatic invokes
        // the static method "WacthAD" on its class.
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.CallStatic("WacthAD");
    }


    /// <summary>
    /// An iOS entry point is declared, but WatchAdvert only takes the Android path.
    /// </summary>
    [DllImport("__Internal")]
    static extern void IosAdvert();


    //调用SDK  判断当前是否已经可以观看
    public bool IsCanWatch(string boo = "true")
    {
        // Logs at error level and returns true whatever string it is given.
        DebugTool.Debuger.LogError("是否可以观看回调*-----------", null);

        return true;
    }

    //调用SDK 判断广告是否播放完毕
    public bool IsWatchOver(string boo = "true")
    {
        // bool.Parse accepts "true" or "false" in any letter case; any other string throws
        // FormatException before anything is routed.
        bool var = bool.Parse(boo);
        ScenesIsWatchOver(var);

        DebugTool.Debuger.LogError("是否观看结束回调*-----------",null);

        return var;
    }
}
