/*
 * Runs the in-battle HUD: pause, attack and reload buttons, two toggles that set the player's
 * current equipment to the Big or Bomb entry of the battle system's equipment dictionary, ammo
 * counters, health bar, wave and reward banners, and a center-screen crosshair. Awake wires the
 * listeners and caches child Text and Image components. Start then loads the dictionary and turns
 * on each toggle only when the matching camera child has children. Every frame, Update refreshes
 * the counters from the cached player and casts a ray from the screen center to color the
 * crosshair and move the bomb radius marker.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using DebugTool;
public class BattlePanel : BasePanel
{
    public Button pauseBtn;
    public Button atkBtn;
    public Button reloadBtn;
    CanvasGroup canvasGroup;
    public Toggle bigToggle;
    public Toggle bombToggle;
    Text bigTxt;
    Text bombTxt;
    Image bigFill;
    Image bombFill;
    public Text waveTxt;
    public Text awardTxt;
    public Image behurtImg;
    public Image bigPosImg;
    public Image bombPosImg;
    Player _player;
    /// <summary>
    /// Fetched lazily as battle character 0 cast to Player, then cached in _player; Update reads
    /// _player directly, so it does nothing until Start, a button or a toggle has read this
    /// property once.
    /// </summary>
    Player player { get { if (_player == null) { _player = UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.characterMng.GetBattleCha(0) as Player; } return _player; } }
    BattleSystem battleSystem { get { return UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.gameMng.battleSystem; } }
    StageData stageData { get { return UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.dataMng.stageData; } }
    CharacterManager chaMng { get { return UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.characterMng; } }
    /// <summary>
    /// Read once when the instance is created; UpdatePosImg aims its ray at half of each value, so
    /// a later resolution change does not move the ray.
    /// </summary>
    float screenX = Screen.width;//屏幕宽
    float screenY = Screen.height;//屏幕高
    /// <summary>
    /// Null until Start; the toggle handlers index it by EquipType.Big and EquipType.Bomb.
    /// </summary>
    Dictionary<EquipType, EquipModel> CreateEquipDic;
    /// <summary>
    /// Found on the first OnBombToggleIson call; until then UpdatePosImg returns after coloring the
    /// crosshair.
    /// </summary>
    Transform bombRadius;//炸弹的范围
    private void Awake()
    {
        Init();
    }
    /// <summary>
    /// 初始化组件
    /// </summary>
    private void Init()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        pauseBtn.onClick.AddListener(OnPauseBtn);
        atkBtn.onClick.AddListener(OnAtkBtn);
        reloadBtn.onClick.AddListener(OnReloadBtn);
        audioMng.PlayBGAudio(MusicType.Bgm01);
        // Kept null so toggle callbacks fired between Awake and Start skip equipping.
        CreateEquipDic = null;
        bigTxt = bigToggle.transform.Find("BigBack/Txt").GetComponent<Text>();
        bombTxt = bombToggle.transform.Find("BombBack/Txt").GetComponent<Text>();
        bigFill = bigToggle.transform.Find("BigBack/Fill").GetComponent<Image>();
        bombFill = bombToggle.transform.Find("BombBack/Fill").GetComponent<Image>();
        // Endless mode hides the wave label through alpha 0 instead of deactivating it.
        if (MediaTool.Instance.battleType == BattleType.EndLess)
        {
            ///无尽模式不显示波次
            waveTxt.color = new Color(1, 1, 1, 0);
        }
        UnityTools.Base.UnityInstanceBase<SDKTool>.Instance.SDKAction(SDKActionType.Banner, PanelType.BattlePanel, true);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Index 0 draws this panel behind any sibling panels pushed later under the same parent.
        transform.SetSiblingIndex(0);
        CreateEquipDic = battleSystem.GetCreateEquip();
        // The Big toggle is switched on only when the camera's BigPos/Pos has children; otherwise
        // it keeps its authored state.
        if (Camera.main.transform.Find("BigPos/Pos").childCount > 0)
        {
            bigToggle.gameObject.SetActive(true);
            bigToggle.isOn = true;
            // Calling the handler directly makes Big the equipped item and shows its crosshair.
            OnBigToggleIson(true);
        }
        if (Camera.main.transform.Find("BombPos/Pos").childCount > 0)
        {
            bombToggle.gameObject.SetActive(true);
            // Only isOn is set here, so equipping Bomb depends on the toggle's onValueChanged
            // listeners.
            bombToggle.isOn = true;
        }
        ShowRoleIcon();

    }
    /// <summary>
    /// 设置波次显示
    /// </summary>
    public void SetWaveTxt(int waveCount)
    {
        string showtxt = "第" + waveCount + "波";
        waveTxt.text = showtxt;
        // Looked up on every call, so the child must exist under the wave label.
        Text warningTxt = waveTxt.transform.Find("WarningComingTxt").GetComponent<Text>();
        warningTxt.text = showtxt;
        // Nested fades blink the warning text in and out twice, 0.5 s per step, 2 s in all.
        warningTxt.DOFade(1, 0.5f).OnComplete(() => {
            warningTxt.DOFade(0, 0.5f).OnComplete(() => {
                warningTxt.DOFade(1, 0.5f).OnComplete(() => {
                    warningTxt.DOFade(0, 0.5f).OnComplete(() => { });
                });
            });
        });
    }
    /// <summary>
    /// 奖励提示
    /// </summary>
    public void SetAwardTxt(string txt)
    {
        awardTxt.text = txt;
        // Fades in over 0.5 s, then out over 1.5 s.
        awardTxt.DOFade(1, 0.5f).OnComplete(() =>
        {
            awardTxt.DOFade(0, 1.5f);
        });
    }
    /// <summary>
    /// 受伤效果
    /// </summary>
    public void SetBeHurtEffect()
    {
        // Flashes in over 0.2 s and out over 0.1 s.
        behurtImg.DOFade(1f, 0.2f).OnComplete(()=> {
            behurtImg.DOFade(0f, 0.1f);
        });
    }
    public void SetPlayerFillImg(float value)
    {
        Image iplayerImg = transform.Find("Root/HpBack/Fill").GetComponent<Image>();
        iplayerImg.fillAmount = value;
        // Green and blue follow the fill value, so 1 gives white, 0.5 gives (1, 0.5, 0.5) and 0
        // gives pure red.
        iplayerImg.color = new Color(1, value, value, 1);
    }
    /// <summary>
    /// 设置准星颜色
    /// </summary>
    public void SetFriePosColor(Color color)
    {
        bigPosImg.color = color;
    }
    /// <summary>
    /// 更新位图的变化
    /// </summary>
    private void UpdatePosImg()
    {
        // Aims at the screen center with a 300-unit range; on a miss the crosshair keeps its
        // previous color.
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(screenX / 2, screenY / 2));
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 300) && hit.collider != null)
        {
            if (hit.collider.tag == "Enemy")
            {
                SetFriePosColor(Color.red);
            }
            else
            {
                SetFriePosColor(Color.white);
            }
            if (bombRadius == null) { return; }
            if (bombRadius.gameObject.activeSelf)
            {
                // A hit on an AirBox parks the marker at (0, -50, 0) instead of the hit point.
                if (hit.collider.tag == "AirBox")
                {
                    bombRadius.position = new Vector3(0, -50, 0);
                }
                else
                {
                    bombRadius.position = hit.point;
                }

            }
        }

    }
    /// <summary>
    /// 重写Update方法
    /// </summary>
    private void Update()
    {
        if (_player == null) { return; }
        bigTxt.text = _player.CurBigSCap + "/" + _player.CurBigBCap;
        bombTxt.text = _player.CurBombSCap + "/" + _player.CurBombBCap;
        // Fill is the current count over the configured count, e.g. 3 of 10 gives 0.3.
        bigFill.fillAmount = (float)_player.CurBigSCap / (float)_player.ConfBigSCap;
        bombFill.fillAmount = (float)_player.CurBombSCap / (float)_player.ConfBombSCap;
        UpdatePosImg();
    }
    #region 打开，暂停，恢复，关闭面板等虚方法的重载
    //打开面板
    public override void OnEnter()
    {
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
        if (canvasGroup != null)
        {
            //禁用射线检测
            canvasGroup.blocksRaycasts = false;
        }
        DebugTool.Debuger.LogError("我执行暂停了");
    }
    //恢复面板
    public override void OnResume()
    {
        if (canvasGroup != null)
        {
            //开启射线检测
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1;
        }
        DebugTool.Debuger.LogError("我执行恢复了");
    }
    //关闭面板
    public override void OnExit()
    {
        if (canvasGroup != null)
        {
            //禁用射线检测
            canvasGroup.blocksRaycasts = false;
            canvasGroup.alpha = 0;
        }
    }
    #endregion
    /// <summary>
    /// 暂停按钮
    /// </summary>
    private void OnPauseBtn()
    {
        // The result is cast to TipsPanel and used at once, so the pushed panel must be of that
        // type.
        TipsPanel tipspanel = uiMng.PushPanel(PanelType.TipsPanel) as TipsPanel;
        tipspanel.SetShowTxt("确认离开战斗？", ActionType.ExitBattle);
    }
    /// <summary>
    /// 攻击按钮
    /// </summary>
    private void OnAtkBtn()
    {
        // Attacks are ignored until a toggle has set an equipment item.
        if (player.currEquip == null) { return; }
        player.Atk();
    }
    public void OnBigToggleIson(bool ison)
    {
        // The camera child follows the toggle even when the dictionary is still null.
        Camera.main.transform.Find("BigPos").gameObject.SetActive(ison);
        if (ison && CreateEquipDic != null)
        {
            player.currEquip = CreateEquipDic[EquipType.Big];
            bigPosImg.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// 炸弹的按钮操作
    /// </summary>
    public void OnBombToggleIson(bool ison)
    {
        if (bombRadius == null)
        {
            bombRadius = GameObject.Find("Plane").transform.Find("BombRadius").transform;
        }
        Camera.main.transform.Find("BombPos").gameObject.SetActive(ison);
        // Turning a toggle off hides only the radius marker; player.currEquip and the crosshair
        // images keep their state.
        if (ison && CreateEquipDic != null)
        {
            player.currEquip = CreateEquipDic[EquipType.Bomb];
            bombPosImg.gameObject.SetActive(true);
            bombRadius.gameObject.SetActive(true);
        }
        else
        {
            bombRadius.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 显示角色头像战斗中的状态
    /// </summary>
    public void ShowRoleIcon()
    {
        if (battleSystem.curBattleType == BattleType.EndLess)
        {
            // Endless mode hides the whole role panel and skips the counts.
            transform.Find("Root/AllRole").gameObject.SetActive(false);
            return;
        }
        else
        {
            transform.Find("Root/AllRole").gameObject.SetActive(true);
        }
        ///获取关卡配置的总数量
        Dictionary<RoleType, int> AllConfigCha = chaMng.GetAllBattleConfigTCha();
        ///获取当前数据
        Dictionary<RoleType, int> AllCurCha = chaMng.GetAllBattleCurTCha();
        // Every key in the current counts must name a child under Root/AllRole and also appear in
        // the config counts.
        foreach (var Item in AllCurCha)
        {
            Transform Rtm = transform.Find("Root/AllRole/" + Item.Key);
            // The mode is compared with the enum's zero value.
            if (MediaTool.Instance.battleType == 0)
            {//挑战模式
                // Fill is remaining over configured, e.g. 2 of 5 gives 0.4.
                Rtm.Find("Back/Fill").GetComponent<Image>().fillAmount = (float)Item.Value / (float)AllConfigCha[Item.Key];
                if (Item.Value <= 0)
                {
                    // The guard adds the half-transparent CanvasGroup only once, even across
                    // repeated calls.
                    if (Rtm.GetComponent<CanvasGroup>() == null)
                    {
                        Rtm.gameObject.AddComponent<CanvasGroup>().alpha = 0.5f;
                    }
                }
                Rtm.Find("Txt").GetComponent<Text>().text = Item.Value.ToString();
            }
            else
            {
                // Other modes hide the count label and set its text to 999.
                Rtm.Find("Txt").GetComponent<Text>().gameObject.SetActive(false);
                Rtm.Find("Txt").GetComponent<Text>().text = "999";
            }

            Rtm.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 装弹按钮 需要飞机装弹动画
    /// </summary>
    void OnReloadBtn()
    {
        // Checking through the property triggers the lazy lookup, so _player is set by the next
        // line.
        if (player == null || player.currEquip == null) { return; }
        _player.HardReload(_player.currEquip.EquipType, false);
    }
}
