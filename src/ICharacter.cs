/*
 * Base for the player and the enemies. Init fills in role info and loads two separate copies of
 * the attributes from Config/Role: one stays as the config and the other changes during battle.
 * AtkOk is called on the attacker and lowers each target's current Hp by the attacker's GetAtk,
 * then calls the target's OnHurt. ThrowBall takes a pooled ball, attaches a snowball script of the
 * given type and hands the ball to the curve tool.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 战斗角色基类: 属性, 扔雪球和受到攻击
/// </summary>
public class ICharacter : MonoBehaviour
{
    public RoleModel RoleModel;
    public RoleAttrModel CurrAttr;
    public RoleAttrModel ConfigAttr;
    //当前攻击用的雪球类型
    public EquipType AttackerBallType;

    protected BattleSystem battleSystem { get { return GameFacade.Instance.gameMng.battleSystem; } }
    protected CharacterManager chaMng { get { return GameFacade.Instance.characterMng; } }
    protected BattlePanel battlePanel { get { return GameFacade.Instance.uiMng.GetPanel<BattlePanel>(PanelType.BattlePanel); } }

    public virtual void Init(RoleType roleType)
    {
        RoleModel = new RoleModel { RoleType = roleType, ID = (int)roleType };
        ConfigAttr = GetRoleAttr(roleType);
        // Loading the config a second time, instead of sharing one object, means lowering
        // CurrAttr.Hp never changes ConfigAttr.
        CurrAttr = GetRoleAttr(roleType);
    }

    static RoleAttrModel GetRoleAttr(RoleType roleType)
    {
        string text = Resources.Load<TextAsset>("Config/Role").text;
        return JsonMapper.ToObject<Dictionary<string, RoleAttrModel>>(text)[roleType.ToString()];
    }

    /// <summary>
    /// 雪球打中: 按攻击者雪球的伤害扣血
    /// </summary>
    public void AtkOk(params ICharacter[] others)
    {
        foreach (ICharacter other in others)
        {
            //战斗结束后或已死亡的角色不再受伤
            if (battleSystem.IsOver || other.CurrAttr.Hp <= 0)
            {
                continue;
            }
            // Hp is clamped at 0, so Hp 5 hit for 8 becomes 0, not -3; OnHurt and the player's
            // health bar both read this value.
            other.CurrAttr.Hp = Mathf.Max(0, other.CurrAttr.Hp - GetAtk());
            other.OnHurt();
        }
    }

    protected virtual int GetAtk()
    {
        return ConfigAttr.Atk;
    }

    protected virtual void OnHurt()
    {
    }

    /// <summary>
    /// 从对象池取出雪球, 沿曲线扔向目标点
    /// </summary>
    protected void ThrowBall<T>(EquipType type, Vector3 startPos, Vector3 endPos, float speed) where T : ISnowBall
    {
        GameObject ball = PoolTool.Instance.Spawn("Prefabs/", "SnowBall");
        //回收时刚体和雪球脚本被移除
        if (ball.GetComponent<Rigidbody>() == null)
        {
            ball.AddComponent<Rigidbody>();
        }
        ball.transform.position = startPos;
        T snowBall = ball.AddComponent<T>();
        snowBall.MCha = this;
        snowBall.Mtype = type;
        CurveTool.Instance.AtkFrie(ball.transform, endPos, speed);
    }
}
