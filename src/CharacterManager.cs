/*
 * Tracks the fighters of one battle in a list, with the player fixed at index 0 and spawned
 * enemies after it. It also keeps two counts per role type: the total configured across all waves
 * and how many are still left. InitBattle must run before AddCha or RemoveCha. RemoveCha drops a
 * fighter from the list and lowers the remaining count for its role.
 */
using System;
using System.Collections.Generic;
using UnityTools.Data;

/// <summary>
/// 战斗角色管理: 0 号是玩家, 其后是场上的敌人; 关卡各角色的配置数量和剩余数量
/// </summary>
public class CharacterManager
{
    List<ICharacter> battleChas = new List<ICharacter>();
    Dictionary<RoleType, int> configChas = new Dictionary<RoleType, int>();
    Dictionary<RoleType, int> curChas = new Dictionary<RoleType, int>();

    public void InitBattle(Player player, StageModel stage)
    {
        battleChas.Clear();
        battleChas.Add(player);
        configChas.Clear();
        foreach (Dictionary<string, int> wave in stage.Waves)
        {
            foreach (KeyValuePair<string, int> item in wave)
            {
                RoleType roleType = (RoleType)Enum.Parse(typeof(RoleType), item.Key);
                // Sums counts across waves: a role with 2 in one wave and 3 in another totals 5.
                configChas[roleType] = (configChas.ContainsKey(roleType) ? configChas[roleType] : 0) + item.Value;
            }
        }
        // The copy lets the remaining counts go down while the configured totals stay unchanged.
        curChas = new Dictionary<RoleType, int>(configChas);
    }

    public void AddCha(ICharacter cha)
    {
        battleChas.Add(cha);
    }

    public void RemoveCha(ICharacter cha)
    {
        battleChas.Remove(cha);
        curChas[cha.RoleModel.RoleType]--;
    }

    public ICharacter GetBattleCha(int index)
    {
        return battleChas[index];
    }

    public ICharacter GetPlayer()
    {
        return battleChas[0];
    }

    public int GetEnemyCount()
    {
        return battleChas.Count - 1;
    }

    public Dictionary<RoleType, int> GetAllBattleConfigTCha()
    {
        return configChas;
    }

    public Dictionary<RoleType, int> GetAllBattleCurTCha()
    {
        return curChas;
    }
}
