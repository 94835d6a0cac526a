/// <summary>
/// 游戏系统管理
/// </summary>
public class GameManager
{
    /// <summary>
    /// The systems are built together when GameFacade creates this manager, and callers reach them
    /// through GameFacade.Instance.gameMng.
    /// </summary>
    public BattleSystem battleSystem = new BattleSystem();
    public TaskSystem taskSystem = new TaskSystem();
    public StageSystem stageSystem = new StageSystem();
    public StoreSystem storeSystem = new StoreSystem();
    public SignSystem signSystem = new SignSystem();
}
