namespace Data
{
    /// <summary>
    /// 商店卡片信息
    /// </summary>
    public class StoreCard
    {
    }
}
