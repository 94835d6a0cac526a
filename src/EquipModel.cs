/// <summary>
/// 装备配置 (Config/Equip)
/// </summary>
public class EquipModel
{
    public int EpuipId;
    public EquipType EquipType;
    public int SCap;//弹夹容量
    public int BCap;//备用弹药
    public int Damage;//伤害
}
