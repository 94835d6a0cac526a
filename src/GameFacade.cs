/*
 * A persistent singleton that builds the managers in Awake, data first and the game manager last.
 * On Start it creates the tool singletons, asks the SDK for the advert URL and loads the login
 * scene. It also shows the loading panel for scene changes, and pauses or resumes the game by
 * setting Time.timeScale.
 */
using UnityEngine;
using UnityTools.Base;

/// <summary>
/// 游戏入口: 持有各个管理器,跨场景常驻
/// </summary>
public class GameFacade : UnityInstanceBase<GameFacade>
{
    public UIManager uiMng;
    public ScenesManager scenesMng;
    public DataManager dataMng;
    public GameManager gameMng;
    public CharacterManager characterMng;
    public AudioManager audioMng;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        dataMng = new DataManager();
        uiMng = new UIManager();
        scenesMng = new ScenesManager();
        audioMng = new AudioManager();
        characterMng = new CharacterManager();
        gameMng = new GameManager();
    }

    private void Start()
    {
        // 原生端按物体名回调这些工具,开局就创建
        MonoBehaviour[] tools = { AdvertTool.Instance, PayCardTool.Instance, SDKTool.Instance, TimerTool.Instance };
        SDKTool.Instance.SDKAction(SDKActionType.GetAdvertURL);
        scenesMng.LoadingScene(SceneType.LoginScene);
    }

    /// <summary>
    /// 显示加载条,加载完成后切换场景
    /// </summary>
    public void LoadingScene(SceneType sceneType, float loadingTime = 2.6f)
    {
        // This needs an object named Canvas in the current scene, and moving the panel to the last
        // sibling draws it above the other UI.
        GameObject loading = Instantiate(Resources.Load<GameObject>("UIPanel/LoadingPanel"), GameObject.Find("Canvas").transform, false);
        loading.transform.SetAsLastSibling();
        loading.GetComponent<LoadingPanel>().SetLoadingScene(loadingTime, sceneType);
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
    }
}
