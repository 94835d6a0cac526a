/*
 * After Init, an enemy throws a snowball at the player every AtkTime seconds from the role config.
 * When its Hp reaches zero, it adds to the player's kill count, leaves the roster, refreshes the
 * role icons, destroys itself and reports the death to the battle system.
 */
using UnityEngine;

/// <summary>
/// 水果敌人: 每隔几秒向玩家扔雪球, 血量为0时死亡
/// </summary>
public class Enemy : ICharacter
{
    float speed = 15f;

    public override void Init(RoleType roleType)
    {
        base.Init(roleType);
        InvokeRepeating("Throw", ConfigAttr.AtkTime, ConfigAttr.AtkTime);
    }

    void Throw()
    {
        ThrowBall<RoleBall>(EquipType.Big, transform.position, chaMng.GetPlayer().transform.position, speed);
    }

    protected override void OnHurt()
    {
        if (CurrAttr.Hp > 0)
        {
            return;
        }
        (chaMng.GetPlayer() as Player).MkillCount++;
        chaMng.RemoveCha(this);
        battlePanel.ShowRoleIcon();
        Destroy(gameObject);
        battleSystem.OnEnemyDie();
    }
}
