/*
 * Loads the task configs from Config/Task on the first lookup and keeps each user's list of
 * today's tasks in PrefsTool. On the first call of a new day, it draws todayCount IDs with
 * RandomTool, resets each drawn task's record to not done with count 0, and stores the IDs and the
 * date.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityTools.Data;

/// <summary>
/// 任务数据: 任务配置 (Config/Task) 和今日任务
/// </summary>
public class TaskData
{
    int taskCount = 13;
    int todayCount = 3;//每天的任务数量
    List<TaskModel> taskConfig;

    public TaskModel GetTaskMsg(int id)
    {
        if (taskConfig == null)
        {
            taskConfig = JsonMapper.ToObject<List<TaskModel>>(Resources.Load<TextAsset>("Config/Task").text);
        }
        return taskConfig.Find(task => task.ID == id);
    }

    /// <summary>
    /// 今日任务的Id; 新的一天重新抽取, 并清零这些任务的记录
    /// </summary>
    public int[] GetTodayTaskIds(int userId = 1001)
    {
        // The date string is the same for every call on the same local day, so the draw happens
        // only once a day.
        string today = DateTime.Now.Date.ToString();
        if (PrefsTool.GetTaskDate(userId) != today)
        {
            int[] ids = RandomTool.Instance.GetRandomSequence(taskCount, todayCount);
            foreach (int id in ids)
            {
                PrefsTool.SetTaskMsg(id, false, 0, userId);
            }
            PrefsTool.SetTaskIds(string.Join("|", ids), userId);
            PrefsTool.SetTaskDate(today, userId);
        }
        // The stored '|'-joined IDs are parsed back, so a redraw and a plain read return the same
        // form.
        return Array.ConvertAll(PrefsTool.GetTaskIds(userId).Split('|'), int.Parse);
    }
}
