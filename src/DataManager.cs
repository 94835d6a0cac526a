/// <summary>
/// 数据管理
/// </summary>
public class DataManager
{
    /// <summary>
    /// Each data object is created once, together with this manager, and callers reach it through
    /// GameFacade.Instance.dataMng.
    /// </summary>
    public CapitalData capitalData = new CapitalData();
    public PlayerData playerData = new PlayerData();
    public StageData stageData = new StageData();
    public TaskData taskData = new TaskData();
    public SignData signData = new SignData();
    public BagData bagData = new BagData();
    public StoreData storeData = new StoreData();
}
