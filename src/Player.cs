/*
 * InitEquip stores the chosen big-ball and bomb equips and fills the magazine and reserve counts
 * for each. Atk spends one magazine round of the current equip to throw at the screen-center aim
 * point, and HardReload refills a magazine from its reserve. Update counts the seconds alive until
 * the battle ends. Damage dealt comes from the equip of the current ball type. At zero Hp, the
 * first death opens the revive panel and later deaths lose the battle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家: 装备的弹夹和备用弹药, 向准星扔雪球, 复活和死亡
/// </summary>
public class Player : ICharacter
{
    public EquipModel currEquip;
    public Dictionary<EquipType, EquipModel> equips;
    //弹夹(S)和备用弹药(B)的当前值与配置值
    public int CurBigSCap;
    public int CurBigBCap;
    public int ConfBigSCap;
    public int ConfBigBCap;
    public int CurBombSCap;
    public int CurBombBCap;
    public int ConfBombSCap;
    public int ConfBombBCap;
    public int liveTime;//存活秒数
    public int MkillCount;//击杀数
    public int reliveIndex;//已复活次数
    public bool isPushRelivePanel;
    float liveTimer;
    float bigSpeed = 40f;
    float bombSpeed = 25f;

    public void InitEquip(Dictionary<EquipType, EquipModel> equips)
    {
        this.equips = equips;
        // Both equip types must be keys in the dictionary; BattleSystem fills in defaults so that
        // each one exists.
        ConfBigSCap = CurBigSCap = equips[EquipType.Big].SCap;
        ConfBigBCap = CurBigBCap = equips[EquipType.Big].BCap;
        ConfBombSCap = CurBombSCap = equips[EquipType.Bomb].SCap;
        ConfBombBCap = CurBombBCap = equips[EquipType.Bomb].BCap;
    }

    void Update()
    {
        if (battleSystem.IsOver)
        {
            return;
        }
        liveTimer += Time.deltaTime;
        // liveTimer keeps the fraction so the whole seconds don't drift; 2.7 s gives a liveTime of
        // 2.
        liveTime = (int)liveTimer;
    }

    /// <summary>
    /// 攻击: 大雪球扔向准星下的敌人, 炸弹扔向准星射线碰到的地面; 弹夹空了不扔
    /// </summary>
    public void Atk()
    {
        // currEquip must be set before the first attack, because InitEquip does not assign it.
        if (currEquip.EquipType == EquipType.Big)
        {
            if (CurBigSCap <= 0)
            {
                return;
            }
            CurBigSCap--;
            ThrowBall<BigBall>(EquipType.Big, Camera.main.transform.Find("BigPos/Pos").position, GetAimPos(), bigSpeed);
        }
        else
        {
            if (CurBombSCap <= 0)
            {
                return;
            }
            CurBombSCap--;
            ThrowBall<BombBall>(EquipType.Bomb, Camera.main.transform.Find("BombPos/Pos").position, GetAimPos(), bombSpeed);
        }
    }

    /// <summary>
    /// 屏幕中心射线的落点, 没碰到东西就是正前方远处
    /// </summary>
    Vector3 GetAimPos()
    {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2));
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 300))
        {
            return hit.point;
        }
        return ray.GetPoint(300);
    }

    /// <summary>
    /// 装弹: 从备用弹药补满弹夹, isFree 为真时不消耗备用弹药
    /// </summary>
    public void HardReload(EquipType type, bool isFree)
    {
        if (type == EquipType.Big)
        {
            Reload(ref CurBigSCap, ref CurBigBCap, ConfBigSCap, isFree);
        }
        else
        {
            Reload(ref CurBombSCap, ref CurBombBCap, ConfBombSCap, isFree);
        }
    }

    static void Reload(ref int sCap, ref int bCap, int confSCap, bool isFree)
    {
        // With a 30-round magazine, 12 left and 10 in reserve, a paid reload adds min(18, 10) = 10
        // for 22 rounds and an empty reserve. A free reload adds 18 for 30 rounds and keeps the
        // reserve at 10.
        int count = isFree ? confSCap - sCap : Mathf.Min(confSCap - sCap, bCap);
        sCap += count;
        if (!isFree)
        {
            bCap -= count;
        }
    }

    protected override int GetAtk()
    {
        // This runs on the attacking player, so damage follows the player's AttackerBallType, not
        // the target's.
        return equips[AttackerBallType].Damage;
    }

    /// <summary>
    /// 受伤: 受伤效果和血条; 第一次死亡可看广告复活
    /// </summary>
    protected override void OnHurt()
    {
        battlePanel.SetBeHurtEffect();
        battlePanel.SetPlayerFillImg((float)CurrAttr.Hp / ConfigAttr.Hp);
        if (CurrAttr.Hp > 0)
        {
            return;
        }
        // Only a death with no revive used yet opens the revive panel, and the flag stops a second
        // push of it.
        if (reliveIndex == 0 && !isPushRelivePanel)
        {
            isPushRelivePanel = true;
            GameFacade.Instance.uiMng.PushPanel(PanelType.RelivePanel);
        }
        else
        {
            Die();
        }
    }

    /// <summary>
    /// 死亡: 战斗失败
    /// </summary>
    public void Die()
    {
        battleSystem.BattleOver(false);
    }
}
