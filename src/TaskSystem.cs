/*
 * After a battle, adds progress to each of today's tasks. Kill tasks add the player's kill count,
 * Stage adds 1 for a won Challenge, and EndLess adds 1 for an endless battle. The new count is
 * stored with a done flag once it reaches the task's target.
 */
using UnityTools.Data;

/// <summary>
/// 任务系统: 每场战斗结算后累计今日任务
/// </summary>
public class TaskSystem
{
    TaskData taskData { get { return GameFacade.Instance.dataMng.taskData; } }
    BattleSystem battleSystem { get { return GameFacade.Instance.gameMng.battleSystem; } }

    public void TaskCast(Player player)
    {
        foreach (int id in taskData.GetTodayTaskIds())
        {
            TaskModel task = taskData.GetTaskMsg(id);
            int add = 0;
            switch (task.TaskType)
            {
                case TaskType.Kill:
                    add = player.MkillCount;
                    break;
                case TaskType.Stage:
                    add = battleSystem.curBattleType == BattleType.Challenge && battleSystem.IsWin ? 1 : 0;
                    break;
                case TaskType.EndLess:
                    add = battleSystem.curBattleType == BattleType.EndLess ? 1 : 0;
                    break;
            }
            if (add == 0) { continue; }
            // 记录格式 "over|count"
            int count = int.Parse(PrefsTool.GetTaskMsg(id).Split('|')[1]) + add;
            PrefsTool.SetTaskMsg(id, count >= task.Count, count);
        }
    }
}
