/// <summary>
/// 商店系统
/// </summary>
public class StoreSystem
{
}
