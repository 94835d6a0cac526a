/// <summary>
/// 角色信息
/// </summary>
public class RoleModel
{
    public RoleType RoleType;
    public int ID;
}
