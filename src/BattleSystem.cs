/*
 * Runs one battle. InitBattle reads the mode and stage id from MediaTool, spawns the map and the
 * player, equips the player, registers it with CharacterManager and starts the first wave
 * coroutine on the player. Each enemy death calls OnEnemyDie, which spawns the next wave once none
 * are left, or ends the battle after the last configured wave in challenge mode. Endless mode
 * cycles through the waves and never wins here. BattleOver records the result only once and pushes
 * the result panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityTools.Data;
using Object = UnityEngine.Object;

/// <summary>
/// 战斗系统: 地图, 玩家和装备, 一波波的敌人, 胜负
/// </summary>
public class BattleSystem
{
    public BattleType curBattleType;
    public bool IsWin;
    public bool IsOver;
    StageModel stage;
    int waveIndex;
    Player player;
    CharacterManager chaMng { get { return GameFacade.Instance.characterMng; } }

    public void InitBattle()
    {
        curBattleType = MediaTool.Instance.battleType;
        stage = GameFacade.Instance.dataMng.stageData.GetStageMsg(MediaTool.Instance.ID);
        IsWin = false;
        IsOver = false;
        waveIndex = 0;
        //BattlePanel 按名字找地图
        Object.Instantiate(Resources.Load<GameObject>("Prefabs/Map")).name = "Plane";
        player = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Player")).GetComponent<Player>();
        player.Init(RoleType.Player);
        player.InitEquip(GetDressEquip());
        chaMng.InitBattle(player, stage);
        // The coroutine runs on the player object, so destroying the player also stops a pending
        // wave.
        player.StartCoroutine(CreateWave());
    }

    /// <summary>
    /// 已穿戴的大雪球和炸弹, 没穿戴的用配置里该类型的第一个
    /// </summary>
    Dictionary<EquipType, EquipModel> GetDressEquip()
    {
        string text = Resources.Load<TextAsset>("Config/Equip").text;
        List<EquipModel> configs = JsonMapper.ToObject<List<EquipModel>>(text);
        Dictionary<EquipType, EquipModel> equips = new Dictionary<EquipType, EquipModel>();
        foreach (EquipModel equip in configs)
        {
            // The first config entry of each type becomes the default; without it, only worn types
            // would have keys, and InitEquip would throw on the missing one.
            if (!equips.ContainsKey(equip.EquipType))
            {
                equips[equip.EquipType] = equip;
            }
        }
        // Worn ids are stored as one '|'-separated string. Ids that match no config are skipped,
        // and a later id of the same type overwrites an earlier one, so '3|7' puts equips 3 and 7
        // in place of the defaults for their types.
        foreach (string id in PrefsTool.GetDressEquipIds().Split('|'))
        {
            EquipModel equip = configs.Find(e => e.EpuipId.ToString() == id);
            if (equip != null)
            {
                equips[equip.EquipType] = equip;
            }
        }
        return equips;
    }

    /// <summary>
    /// 把装备放到相机的 BigPos/Pos 和 BombPos/Pos 下
    /// </summary>
    public Dictionary<EquipType, EquipModel> GetCreateEquip()
    {
        foreach (EquipModel equip in player.equips.Values)
        {
            // The path is built from the enum name, so Big looks under 'BigPos/Pos' and Bomb under
            // 'BombPos/Pos'.
            Transform pos = Camera.main.transform.Find(equip.EquipType + "Pos/Pos");
            Object.Instantiate(Resources.Load<GameObject>("Prefabs/Equip/Equip" + equip.EpuipId), pos, false);
        }
        return player.equips;
    }

    /// <summary>
    /// 敌人排在屏幕中心射线上, 站在玩家前方
    /// </summary>
    IEnumerator CreateWave()
    {
        // WaitForSeconds uses scaled time, so while PauseGame holds timeScale at 0 the wave is
        // held back.
        yield return new WaitForSeconds(0.2f);
        if (curBattleType != BattleType.EndLess)
        {
            GameFacade.Instance.uiMng.GetPanel<BattlePanel>(PanelType.BattlePanel).SetWaveTxt(waveIndex + 1);
        }
        int index = 0;
        //无尽模式循环配置的波次
        foreach (KeyValuePair<string, int> item in stage.Waves[waveIndex % stage.Waves.Count])
        {
            // Wave keys must be RoleType names, because Enum.Parse throws on any other text.
            RoleType roleType = (RoleType)Enum.Parse(typeof(RoleType), item.Key);
            for (int i = 0; i < item.Value; i++, index++)
            {
                // index runs across the whole wave, so enemies line up on z = 7, 10, 13 and so on;
                // two of one role and one of another stand at 7, 10 and 13.
                GameObject enemy = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Enemy"), new Vector3(0, 1, 7 + 3 * index), Quaternion.identity);
                enemy.name = item.Key;
                Enemy cha = enemy.GetComponent<Enemy>();
                cha.Init(roleType);
                chaMng.AddCha(cha);
            }
        }
    }

    /// <summary>
    /// 敌人死亡: 一波打完出下一波, 最后一波打完胜利
    /// </summary>
    public void OnEnemyDie()
    {
        // GetEnemyCount leaves out the player in slot 0, so this waits for the wave's last enemy.
        if (chaMng.GetEnemyCount() > 0)
        {
            return;
        }
        waveIndex++;
        // With 3 configured waves, the last kill of wave index 2 makes waveIndex 3 and wins the
        // battle. In endless mode waveIndex keeps rising, and the modulo in CreateWave wraps it
        // back to the first wave.
        if (curBattleType != BattleType.EndLess && waveIndex == stage.Waves.Count)
        {
            BattleOver(true);
            return;
        }
        player.StartCoroutine(CreateWave());
    }

    /// <summary>
    /// 战斗结束, 推出结算面板(只一次)
    /// </summary>
    public void BattleOver(bool isWin)
    {
        // This guard stops a second call, such as a player death after the final kill, from
        // pushing a second result panel.
        if (IsOver)
        {
            return;
        }
        IsOver = true;
        IsWin = isWin;
        GameFacade.Instance.uiMng.PushPanel(PanelType.CastPanel);
    }
}
