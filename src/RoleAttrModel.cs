/// <summary>
/// 角色属性 (Config/Role)
/// </summary>
public class RoleAttrModel
{
    public int Hp;
    public int Atk;//敌人每个雪球的伤害
    public int AtkTime;//敌人扔雪球的间隔(秒)
}
