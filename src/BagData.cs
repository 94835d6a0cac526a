/// <summary>
/// 背包数据
/// </summary>
public class BagData
{
    public void SetBagEquipIds(int id)
    {
        PrefsTool.SetBagEquipId(id);
    }
}
