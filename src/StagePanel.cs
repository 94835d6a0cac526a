/*
 * Builds stage buttons once in Awake by cloning a template, from stage 1 through the first
 * unpassed stage, with at most 24. A click stores the stage id and challenge mode in MediaTool,
 * then loads the battle scene. The panel hooks toggle the CanvasGroup between shown, paused and
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡面板: 已通过的关卡和下一关, 点击进入挑战
/// </summary>
public class StagePanel : BasePanel
{
    public Button closeBtn;
    public GameObject stageItem;//关卡按钮模板
    CanvasGroup canvasGroup;
    int stageCount = 24;
    StageData stageData { get { return GameFacade.Instance.dataMng.stageData; } }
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
        ShowStageInit();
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
    /// <summary>
    /// 生成第1关到第一个未通过的关卡的按钮 (Stage1..Stage24)
    /// </summary>
    private void ShowStageInit()
    {
        // With 5 passed stages this opens 6 buttons, and with 24 or more passed it opens all 24.
        int openCount = Mathf.Min(stageData.GetPassStageCount() + 1, stageCount);
        for (int i = 1; i <= openCount; i++)
        {
            // A copy is made on each pass so every click handler keeps its own id instead of the
            // shared loop variable.
            int id = i;
            // The clones go under the template's parent, so they sit beside it in the same layout.
            GameObject stage = Instantiate(stageItem, stageItem.transform.parent);
            stage.name = "Stage" + id;
            stage.transform.Find("Txt").GetComponent<Text>().text = id.ToString();
            stage.GetComponent<Button>().onClick.AddListener(() => StageClick(id));
            stage.SetActive(true);
        }
    }
    private void StageClick(int id)
    {
        MediaTool.Instance.ID = id;
        MediaTool.Instance.battleType = BattleType.Challenge;
        GameFacade.Instance.LoadingScene(SceneType.BattleScene);
    }
}
