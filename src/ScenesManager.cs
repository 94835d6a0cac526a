/*
 * Loads a scene by build index, handles Unity's sceneLoaded event once, and then opens that
 * scene's first panel; for the battle scene, it starts the battle before pushing the panel.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// 场景管理: 加载场景后打开该场景的初始面板
/// </summary>
public class ScenesManager
{
    public SceneType sceneType;

    UIManager uiMng { get { return GameFacade.Instance.uiMng; } }

    public void LoadingScene(SceneType sceneType)
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.LoadScene((int)sceneType);
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Unsubscribing right away means each LoadingScene call handles exactly one load.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        //离开主界面时记一次,主界面读取它判断是否第一次进入
        if (sceneType == SceneType.MainScene)
        {
            MediaTool.Instance.MainIndex++;
        }
        // SceneType values must match build indexes, since this cast depends on it.
        sceneType = (SceneType)scene.buildIndex;
        switch (sceneType)
        {
            case SceneType.LoginScene:
                uiMng.PushPanel(PanelType.LoginPanel);
                break;
            case SceneType.MainScene:
                uiMng.PushPanel(PanelType.MainPanel);
                break;
            case SceneType.BattleScene:
                GameFacade.Instance.gameMng.battleSystem.InitBattle();
                uiMng.PushPanel(PanelType.BattlePanel);
                break;
        }
    }
}
