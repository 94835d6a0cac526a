/*
 * Stores each player's currencies, sign-in state, profile, stage results, tasks, equipment lists,
 * pay-card ids and ad data in Unity PlayerPrefs, under keys built as "User" + userId + a field
 * suffix, plus an index for stages and tasks; userId defaults to 1001 throughout. Getters return a
 * fallback when a key is absent, and the stage, pass-count, award, task, task-date and task-id
 * getters also write that fallback so the key exists afterwards. Currency setters read the current
 * value through the matching getter before writing, and SetStagePassMsg drives the pass-count
 * helpers. Each Clear method resets one group of keys, either by writing defaults or by deleting
 * keys; none of these methods call PlayerPrefs.Save.
 */
using UnityEngine;
using System;
using DebugTool;

/*
 * 非继承Mono类
*   登录就读取信息，没登录就默认信息。
 */
public class PrefsTool
{
    /// <summary>
    /// Number of stage slots StageClear resets, covering stage numbers 1 to 24 inclusive.
    /// </summary>
    static int stageCount = 24;
    /// <summary>
    /// Number of task slots TaskClear resets, covering task ids 1 to 13 inclusive.
    /// </summary>
    static int taskCount = 13;
    /// <summary>
    /// Adds 2000 to each currency of the default user 1001 instead of assigning it, so a second
    /// call leaves 4000 of each.
    /// </summary>
    public static void InitPrefs()
    {
        SetPlayerCapital(true, CapitalType.Gold, 2000);
        SetPlayerCapital(true, CapitalType.Diamond, 2000);
        SetPlayerCapital(true, CapitalType.Coupon, 2000);
    }
    /// <summary>
    /// 资产数据清零
    /// </summary>
    /// <param name="userId"></param>
    public static void CapitalClear(int userId = 1001)
    {
        // string.Format gets an already concatenated string with no placeholders, so the key is
        // just the concatenation: userId 1001 gives "User1001Gold". Every key in this class is
        // built the same way.
        string goldName = string.Format("User" + userId.ToString() + "Gold");
        // Writes zeros instead of deleting, so HasKey stays true afterwards and the getters read 0
        // from storage.
        PlayerPrefs.SetInt(goldName, 0);
        string diamondName = string.Format("User" + userId.ToString() + "Diamond");
        PlayerPrefs.SetInt(diamondName, 0);
        string couponName = string.Format("User" + userId.ToString() + "Coupon");
        PlayerPrefs.SetInt(couponName, 0);
    }
    /// <summary>
    /// 获取玩家资产
    /// </summary>
    public static int GetPlayerCapital(CapitalType coinType, int userId = 1001)
    {
        // Dispatches to the private per-currency getter. Any other enum value logs a warning and
        // falls through to return 0, which looks the same as a real zero balance.
        switch (coinType)
        {
            case CapitalType.Gold:
                return GetPlayerGold(userId);
            case CapitalType.Diamond:
                return GetPlayerDiamond(userId);
            case CapitalType.Coupon:
                return GetPlayerCoupon(userId);
            default:

                DebugTool.Debuger.LogWarning("获取信息失败,您的"+coinType+"类型,没有其匹配的数据");
                break;
        }
        return 0;
    }
    /// <summary>
    /// 设置玩家资产
    /// </summary>
    public static bool SetPlayerCapital(bool isAdd, CapitalType capitalType, int count, int userId = 1001)
    {
        // Returns the private setter's result: true for any add, and for a deduction only when the
        // balance covers it. An unknown type logs a warning and returns false without writing
        // anything.
        switch (capitalType)
        {
            case CapitalType.Gold:
                return SetPlayerGold(isAdd, count, userId);
            case CapitalType.Diamond:
                return SetPlayerDiamond(isAdd, count, userId);
            case CapitalType.Coupon:
                return SetPlayerCoupon(isAdd, count, userId);
            default:
                DebugTool.Debuger.LogWarning("设置信息失败,您的" + capitalType + "类型,没有其匹配的数据");
                break;
        }
        return false;
    }
    /// <summary>
    ///获取玩家金币
    /// </summary>
    static int GetPlayerGold(int userId = 1001)
    {
        string goldName = string.Format("User" + userId.ToString() + "Gold");

        int goldCount = 0;
        // A missing key yields 0, so a new user has no gold until InitPrefs or a setter writes
        // one.
        if (PlayerPrefs.HasKey(goldName))
        {
            goldCount = PlayerPrefs.GetInt(goldName);
        }
       
        return goldCount;
    }
    /// <summary>
    /// 获取玩家钻石
    /// </summary>
    static int GetPlayerDiamond(int userId = 1001)
    {
        string diamondName = string.Format("User" + userId.ToString() + "Diamond");
        int diamondCount = 0;
        if (PlayerPrefs.HasKey(diamondName))
        {
            diamondCount = PlayerPrefs.GetInt(diamondName);
        }
        return diamondCount;
    }
    /// <summary>
    /// 获取玩家点券
    /// </summary>
    static int GetPlayerCoupon(int userId = 1001)
    {
        string couponName = string.Format("User" + userId.ToString() + "Coupon");
        int couponCount = 0;
        if (PlayerPrefs.HasKey(couponName))
        {
            couponCount = PlayerPrefs.GetInt(couponName);
        }
        return couponCount;
    }
    /// <summary>
    /// 设置玩家金币
    /// </summary>
    static bool SetPlayerGold(bool isAdd, int gold, int userId = 1001)
    {
        // Reads through GetPlayerGold, so an unset balance counts as 0 before the change is
        // applied.
        int goldCount = GetPlayerGold(userId);
        string goldName = string.Format("User" + userId.ToString() + "Gold");
        if (isAdd)
        {
            PlayerPrefs.SetInt(goldName, goldCount + gold);
            return true;
        }
        else
        {
            // A short balance refuses the deduction: with 50 gold, removing 80 returns false and
            // leaves 50, while removing 50 succeeds and stores 0.
            if (goldCount < gold)
                return false;
            else
                PlayerPrefs.SetInt(goldName, goldCount - gold);
                // Only the SetInt belongs to the else. The if branch returns first, so execution
                // reaches this return only after a successful deduction.
                return true;
        }
    }
    /// <summary>
    /// 设置玩家钻石
    /// </summary>
    static bool SetPlayerDiamond(bool isAdd, int diamond, int userId=1001)
    {
        int diamondCOunt = GetPlayerDiamond(userId);
        string diamondName = string.Format("User" + userId.ToString() + "Diamond");
        if (isAdd)
        {
            PlayerPrefs.SetInt(diamondName, diamondCOunt + diamond);
            return true;
        }
        else
        {
            // Same rule as gold: a deduction larger than the stored diamonds returns false and
            // writes nothing.
            if (diamondCOunt < diamond)
                return false;
            else
                PlayerPrefs.SetInt(diamondName, diamondCOunt - diamond);
                return true;
        }
    }
    /// <summary>
    /// 设置玩家点券
    /// </summary>
    static bool SetPlayerCoupon(bool isAdd, int coupon, int userId=1001)
    {
        int couponCount = GetPlayerCoupon(userId);
        string couponName = string.Format("User" + userId.ToString() + "Coupon");
        if (isAdd)
        {
            PlayerPrefs.SetInt(couponName, couponCount + coupon);
            return true;
        }
        else
        {
            // Same rule for coupons: a deduction larger than the balance returns false and leaves
            // the stored value as it was.
            if (couponCount < coupon)
                return false;
            else
                PlayerPrefs.SetInt(couponName, couponCount - coupon);
                return true;
        }
    }

    /// <summary>
    /// 获取签到次数
    /// </summary>
    /// <param name="userId"></param>
    /// <returns></returns>
    public static int GetSignCount(int userId = 1001)
    {
        string signCountName = string.Format("User" + userId.ToString() + "SignCount");
        // An absent key gives 0 sign-ins. Unlike the stage and task getters, this one does not
        // write the default back.
        if (PlayerPrefs.HasKey(signCountName))
        {
            return PlayerPrefs.GetInt(signCountName);
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 设置签到次数
    /// </summary>
    /// <param name="userId"></param>
    public static void SetSignCount(int signCount,int userId = 1001)
    {
        string signCountName = string.Format("User" + userId.ToString() + "SignCount");
        PlayerPrefs.SetInt(signCountName, signCount);
    }
    /// <summary>
    /// 记录登入 的数据
    /// </summary>
    /// <param name="userId"></param>
    public static void SetSignData(int userId = 1001)
    {
        // The key suffix is SignData; GetSignData and SignClear build the same text, so all three
        // reach one entry.
        string signDateName = string.Format("User" + userId.ToString() + "SignData");
        DateTime now = System.DateTime.Now;
        // Stores only the date part of local time, formatted by DateTime.ToString under the
        // current culture. The saved text therefore depends on the device's culture settings, and
        // any code comparing it must format dates the same way.
        PlayerPrefs.SetString(signDateName, now.Date.ToString());
    }
    /// <summary>
    /// 获取登入的数据
    /// </summary>
    /// <param name="userId"></param>
    public static string GetSignData(int userId = 1001)
    {
        string signDateName = string.Format("User" + userId.ToString() + "SignData");
        if (PlayerPrefs.HasKey(signDateName))
        {
             return PlayerPrefs.GetString(signDateName);
        }
        else
        {
            // NullData marks "no sign-in recorded". SignClear writes the same text, so callers see
            // one sentinel whether the key is missing or was cleared.
            return "NullData";
        }
    }


    /// <summary>
    /// 签到数据清零
    /// </summary>
    /// <param name="userId"></param>
    public static void SignClear(int userId = 1001)
    {
        // Resets both parts of the sign-in state, the count to 0 and the date to the NullData
        // sentinel, and keeps both keys present.
        SetSignCount(0, userId);
        string signDateName = string.Format("User" + userId.ToString() + "SignData");
        PlayerPrefs.SetString(signDateName, "NullData");
    }
  
    /// <summary>
    /// 获取玩家名字
    /// </summary>
    public static string GetPlayerName(int userId = 1001)
    {
        string nameName = string.Format("User" + userId.ToString() + "Name");
        if (PlayerPrefs.HasKey(nameName))
        {
             return PlayerPrefs.GetString(nameName);
        }
        else
        {
            // The fallback is returned only for a missing key. PlayerClear stores "NullName"
            // instead, so a cleared player and a never-named player return different strings.
            return "没名字";
        }
    }
    /// <summary>
    /// 设置玩家名字
    /// </summary>
    public static void SetPlayerName(string name, int userId = 1001)
    {
        string nameName = string.Format("User" + userId.ToString() + "Name");
        PlayerPrefs.SetString(nameName, name);

    }
    /// <summary>
    /// 获取玩家等级
    /// </summary>
    public static int GetPlayerGrade(int userId = 1001)
    {
        string gradeName = string.Format("User" + userId.ToString() + "Grade");
        if (PlayerPrefs.HasKey(gradeName))
        {
            return PlayerPrefs.GetInt(gradeName);
        }
        else
        {
            // Grade defaults to 1 when unset, the same value PlayerClear writes.
            return 1;
        }
    }
    /// <summary>
    /// 设置玩家等级
    /// </summary>
    public static void SetPlayerGrade(int grade, int userId = 1001)
    {
        string gradeName = string.Format("User" + userId.ToString() + "Grade");
        PlayerPrefs.SetInt(gradeName, grade);
    }


    /// <summary>
    /// 设置玩家经验
    /// </summary>
    public static void SetPlayerExp(int exp, int userId = 1001)
    {
        string expName = string.Format("User" + userId.ToString() + "Exp");
        PlayerPrefs.SetInt(expName, exp);
    }
    /// <summary>
    /// 获取玩家经验
    /// </summary>
    public static int GetPlayerExp(int userId = 1001)
    {
        string expName = string.Format("User" + userId.ToString() + "Exp");
        int exp = 0;
        if (PlayerPrefs.HasKey(expName))
        {

             exp = PlayerPrefs.GetInt(expName);
        }
        return exp;
    }
    /// <summary>
    /// 玩家数据清零
    /// </summary>
    public static void PlayerClear(int userId = 1001)
    {
        // Resets only name, grade and experience. Currencies, sign-in, stages, tasks and equipment
        // each have their own clear method.
        SetPlayerName("NullName", userId);
        SetPlayerGrade(1, userId);
        SetPlayerExp(0, userId);
    }


    /// <summary>
    /// 获取关卡数据
    /// </summary>
    public static string GetStagePassMsg(int stageNum,int userId = 1001)
    {
        //关卡表
        string stageName = string.Format("User" + userId.ToString() + "Stage" + stageNum.ToString());
        // The first read of an unplayed stage creates its record as "0|0|0" (time|count|hp, in the
        // order SetStagePassMsg uses), so this getter has a write side effect.
        if (!PlayerPrefs.HasKey(stageName))
        {
            PlayerPrefs.SetString(stageName, 0.ToString() + "|" + 0.ToString() + "|" + 0.ToString());
        }
        return PlayerPrefs.GetString(stageName);
    }
    /// <summary>
    /// 通过关卡的数量
    /// </summary>
    public static int GetPassStageCount(int userId = 1001)
    {
        string stagePassCountName = string.Format("User" + userId.ToString() + "StagePassCount");

        // A missing pass count is stored as 0 before it is read, so this call also creates the
        // key.
        if (!PlayerPrefs.HasKey(stagePassCountName))
        {
            PlayerPrefs.SetInt(stagePassCountName, 0);
            
        }
        return PlayerPrefs.GetInt(stagePassCountName);
    }
    /// <summary>
    /// 增加通关数量数据
    /// </summary>
    static void SetPassStageCount(int userId=1001)
    {
        string stagePassCountName = string.Format("User" + userId.ToString() + "StagePassCount");
        int stagePassCount = GetPassStageCount(userId);
        // Each call adds exactly one: a stored 3 becomes 4.
        stagePassCount++;
        PlayerPrefs.SetInt(stagePassCountName, stagePassCount);

    }

    /// <summary>
    /// 删除关卡信息
    /// </summary>
    static void ClearPassStageCount(int userId = 1001)
    {
        string stagePassCountName = string.Format("User" + userId.ToString() + "StagePassCount");
        // Deletes the key instead of zeroing it; the next GetPassStageCount recreates it as 0.
        PlayerPrefs.DeleteKey(stagePassCountName);

    }
    /// <summary>
    /// 设置关卡数据
    /// </summary>]
    /// <param name="stageNum">关卡编号</param>
    /// <param name="lockTime">开锁时间</param>
    /// <param name="lockCount">开锁次数</param>
    /// <param name="lockHp">开锁血量</param>
    public static void SetStagePassMsg(int stageNum, int lockTime, int lockCount,int lockHp, int userId = 1001)
    {
        //关卡表
        string stageName = string.Format("User" + userId.ToString() + "Stage" + stageNum.ToString());
        // Overwrites the stage record on every call with the new values joined by '|': time 30,
        // count 2 and hp 80 give "30|2|80". It does not compare them with an earlier result.
        PlayerPrefs.SetString(stageName, lockTime.ToString() + "|" + lockCount.ToString() + "|"+ lockHp.ToString());
        //如果之前存储的关卡次数小于该的关卡次数,增加总关卡的数量
        int stagePassCount = GetPassStageCount(userId);
        // The pass count grows by one only when the stage number is above it. With a count of 2,
        // passing stage 3 makes it 3, replaying stage 2 leaves it at 2, and passing stage 5 also
        // makes it 3.
        if (stagePassCount<stageNum)
        {
            SetPassStageCount(userId);
        }
    }

    /// <summary>
    /// 设置关卡奖励数据
    /// </summary>
    public static void SetStageAwardId(int stageId, bool isAwardOver, int userId = 1001)
    {
        // Award flags are stored as the strings "1" or "0", not as ints, so GetStageAwardId
        // returns a string that the caller must compare or parse.
        int i = isAwardOver == true ? 1 : 0;
        string stageIsAwardName = string.Format("User" + userId.ToString() + "StageIsAward" + stageId.ToString());
        PlayerPrefs.SetString(stageIsAwardName, i.ToString());

    }

    /// <summary>
    /// 获取关卡奖励数据
    /// </summary>
    public static string GetStageAwardId(int stageId, int userId = 1001)
    {
        string stageIsAwardName = string.Format("User" + userId.ToString() + "StageIsAward" + stageId.ToString());
        // A missing flag is written as "0" (not awarded) before it is read.
        if (!PlayerPrefs.HasKey(stageIsAwardName))
        {
            PlayerPrefs.SetString(stageIsAwardName, "0");
        }
        return PlayerPrefs.GetString(stageIsAwardName);
    }

    /// <summary>
    /// 关卡数据清零
    /// </summary>
    public static void StageClear( int userId = 1001)
    {
        //关卡表设置为全部关卡开缩时间，开锁个数，开锁血量
        for (int i = 1; i <= stageCount; i++)
        {
            // Writes the zero record only for stages 1 to stageCount; stage numbers outside that
            // range keep their stored values.
            string stageName = string.Format("User" + userId.ToString() + "Stage" + i.ToString());
            PlayerPrefs.SetString(stageName, 0.ToString() + "|" + 0.ToString() + "|" + 0.ToString());
        }
        //关掉
        for (int i = 1; i <= stageCount; i++)
        {
            // Sets every award flag in the same range to "0".
            SetStageAwardId(i, false, userId);
        }

        // The pass count is deleted last, so the next GetPassStageCount reads 0 again.
        ClearPassStageCount(userId);
    }


    /// <summary>
    /// 设置任务数据
    /// </summary>
    public static void SetTaskMsg(int taskId, bool isOver, int count = 0, int userId = 1001)
    {
        int over = isOver == true ? 1 : 0;
        string taskName = string.Format("User" + userId.ToString() + "Task" + taskId.ToString());
        // The record format is flag|count: a finished task with count 3 gives "1|3".
        PlayerPrefs.SetString(taskName, over.ToString() + "|" + count);

    }
    /// <summary>
    /// 获取任务数据
    /// </summary>
    public static string GetTaskMsg(int taskId, int userId = 1001)
    {

        string taskName = string.Format("User" + userId.ToString() + "Task" + taskId.ToString());
        if (!PlayerPrefs.HasKey(taskName))
        {
            // A missing task record is created as "0|0" before it is read.
            PlayerPrefs.SetString(taskName, 0.ToString() + "|" + 0.ToString());
        }
        return PlayerPrefs.GetString(taskName);
    }

    /// <summary>
    /// 任务数据清零
    /// </summary>
    public static void TaskClear( int userId = 1001)
    {
        // Only task ids 1 to taskCount are reset; other ids keep their records.
        for (int i = 1; i <= taskCount; i++)
        {
            string taskName = string.Format("User" + userId.ToString() + "Task" + i.ToString());
            PlayerPrefs.SetString(taskName, 0.ToString() + "|" + 0.ToString());
        }
        //关掉
        for (int i = 1; i <= taskCount; i++)
        {
            SetTaskAwardId(i, false, userId);
        }
        // The date and id list are reset to the same sentinels their getters create, NullData and
        // NullTaskIds.
        SetTaskDate("NullData",userId);
        SetTaskIds("NullTaskIds", userId);
    }
    /// <summary>
    /// 设置任务日期
    /// </summary>]
    public static void SetTaskDate( string taskDate, int userId = 1001)
    {
        string taskDateName = string.Format("User" + userId.ToString() + "TaskDate");
        // Stores the string exactly as given; this class enforces no date format for it.
        PlayerPrefs.SetString(taskDateName, taskDate);

    }

    /// <summary>
    /// 获取任务日期
    /// </summary>
    public static string GetTaskDate( int userId = 1001)
    {
        string taskDateName = string.Format("User" + userId.ToString() + "TaskDate");
        if (!PlayerPrefs.HasKey(taskDateName))
        {
            PlayerPrefs.SetString(taskDateName, "NullData" );
        }
        return PlayerPrefs.GetString(taskDateName);
    }

    /// <summary>
    /// 设置今日任务集合
    /// </summary>]
    public static void SetTaskIds(string taskIds, int userId = 1001)
    {
        string taskIdsName = string.Format("User" + userId.ToString() + "TaskIds");
        PlayerPrefs.SetString(taskIdsName, taskIds);

    }

    /// <summary>
    /// 获取今日任务集合
    /// </summary>
    public static string GetTaskIds( int userId = 1001)
    {
        string taskIdsName = string.Format("User" + userId.ToString() + "TaskIds");
        if (!PlayerPrefs.HasKey(taskIdsName))
        {
            // A missing id list is created with the NullTaskIds sentinel, the value TaskClear also
            // writes.
            PlayerPrefs.SetString(taskIdsName, "NullTaskIds");
        }
        return PlayerPrefs.GetString(taskIdsName);
    }


    /// <summary>
    /// 设置任务奖励数据
    /// </summary>
    public static void SetTaskAwardId(int taskId, bool isAwardOver, int userId = 1001)
    {
        int i = isAwardOver == true ? 1 : 0;
        string taskIsAwardName = string.Format("User" + userId.ToString() + "TaskIsAward" + taskId.ToString());
        PlayerPrefs.SetString(taskIsAwardName, i.ToString());

    }

    /// <summary>
    /// 获取任务奖励数据
    /// </summary>
    public static string GetTaskAwardId(int taskId, int userId = 1001)
    {
        string taskIsAwardName = string.Format("User" + userId.ToString() + "TaskIsAward" + taskId.ToString());
        if (!PlayerPrefs.HasKey(taskIsAwardName))
        {
            // A missing task award flag is stored as "0" before it is read, as with stage awards.
            PlayerPrefs.SetString(taskIsAwardName, "0");
        }
        return PlayerPrefs.GetString(taskIsAwardName);
    }




    /// <summary>
    /// 获取玩家背包物品Ids
    /// </summary>
    public static string GetBagEquipIds(int userId = 1001)
    {
        string bagEquipIdsName = string.Format("User" + userId.ToString() + "BagEquipIds");
        if (!PlayerPrefs.HasKey(bagEquipIdsName))
        {
            // A missing bag returns NullEquip without creating the key. SetBagEquipId depends on
            // the key being absent to start a new list.
            return "NullEquip";
        }
        return PlayerPrefs.GetString(bagEquipIdsName);
    }

    /// <summary>
    /// 设置玩家背包装备
    /// </summary>
    public static void SetBagEquipId(int equipId, int userId = 1001)
    {
        string bagEquipIdsName = string.Format("User" + userId.ToString() + "BagEquipIds");
        if (!PlayerPrefs.HasKey(bagEquipIdsName))
        {
            // The first id is stored alone, and later ids are appended after '|': adding 5, 7, 5
            // gives "5|7|5". Duplicates are kept, and this class has no way to remove a single id.
            PlayerPrefs.SetString(bagEquipIdsName, equipId.ToString());
        }
        else
        {
            string bagEquipId = PlayerPrefs.GetString(bagEquipIdsName);
            PlayerPrefs.SetString(bagEquipIdsName, bagEquipId + "|" + equipId.ToString()); //保存道具id到数组                                                                             

        }
    }

    /// <summary>
    /// 获取玩家已装备物品Ids
    /// </summary>
    public static string GetDressEquipIds(int userId = 1001)
    {
        string bagEquipIdsName = string.Format("User" + userId.ToString() + "DressEquipIds");
        if (!PlayerPrefs.HasKey(bagEquipIdsName))
        {
            // Returns NullDress without writing, so the key stays absent until SetDressEquipId
            // runs.
            return "NullDress";
        }
        return PlayerPrefs.GetString(bagEquipIdsName);
    }

    /// <summary>
    /// 设置玩家装备武器
    /// </summary>
    public static void SetDressEquipId(int equipId, int userId = 1001)
    {
        string dressEquipIdsName = string.Format("User" + userId.ToString() + "DressEquipIds");
        if (!PlayerPrefs.HasKey(dressEquipIdsName))
        {
            // Same append scheme as the bag: ids joined by '|', with duplicates kept.
            PlayerPrefs.SetString(dressEquipIdsName, equipId.ToString());
        }
        else
        {
            string bagEquipId = PlayerPrefs.GetString(dressEquipIdsName);
            PlayerPrefs.SetString(dressEquipIdsName, bagEquipId + "|" + equipId.ToString()); //保存道具id到数组                                                                             

        }
    }

    /// <summary>
    /// 装备清零
    /// </summary>
    public static void DressClear(int userId = 1001)
    {
        string dressEquipIdsName = string.Format("User" + userId.ToString() + "DressEquipIds");
        // Deleting the key makes GetDressEquipIds return NullDress and makes the next
        // SetDressEquipId start a new list.
        PlayerPrefs.DeleteKey(dressEquipIdsName);


    }
    /// <summary>
    /// 背包清零
    /// </summary>
    public static void BagClear(int userId = 1001)
    {
        // Deletes both the bag list and the worn list, so it also does everything DressClear does.
        string bagEquipIdsName = string.Format("User" + userId.ToString() + "BagEquipIds");
        PlayerPrefs.DeleteKey(bagEquipIdsName);
        string dressEquipIdsName = string.Format("User" + userId.ToString() + "DressEquipIds");
        PlayerPrefs.DeleteKey(dressEquipIdsName);

    }

    /// <summary>
    /// 清零
    /// </summary>
    public static void PayCardClear(int userId = 1001)
    {
        string payCardIdsName = string.Format("User" + userId.ToString() + "PayCardIds");
        // After deletion GetPayCardIds returns NullPayCard and the next SetPayCardIds starts a new
        // list.
        PlayerPrefs.DeleteKey(payCardIdsName);

    }
    /// <summary>
    /// 设置
    /// </summary>
    public static void SetPayCardIds(int payCardId, int userId = 1001)
    {

        string payCardIdsName = string.Format("User" + userId.ToString() + "PayCardIds");

        if (!PlayerPrefs.HasKey(payCardIdsName))
        {
            // Pay-card ids use the same '|' append scheme, with duplicates kept.
            PlayerPrefs.SetString(payCardIdsName, payCardId.ToString());
        }
        else
        {

            string payEquipId = PlayerPrefs.GetString(payCardIdsName);
            PlayerPrefs.SetString(payCardIdsName, payEquipId + "|" + payCardId.ToString()); //保存道具id到数组                                                                             

        }
    }
    /// <summary>
    /// 获取
    /// </summary>
    public static string GetPayCardIds(int userId = 1001)
    {
        
        string payCardIdsName = string.Format("User" + userId.ToString() + "PayCardIds");
        if (!PlayerPrefs.HasKey(payCardIdsName))
        {
            return "NullPayCard";
        }
        return PlayerPrefs.GetString(payCardIdsName); 
    }




   


    /// <summary>
    /// 获取玩家广告数据
    /// </summary>
    public static string GetAdvertData(int userId = 1001)
    {
        string advertName = string.Format("User" + userId.ToString() + "AdvertData");
        if (!PlayerPrefs.HasKey(advertName))
        {
            // Missing ad data returns "Null" without creating the key.
            return "Null";
        }
        return PlayerPrefs.GetString(advertName);
    }

    /// <summary>
    /// 设置玩家广告数据
    /// </summary>
    public static void SetAdvertData(string data, int userId = 1001)
    {
        string advertName = string.Format("User" + userId.ToString() + "AdvertData");
        // ToString on a string returns that string, but a null data throws NullReferenceException
        // here before anything is stored.
        PlayerPrefs.SetString(advertName, data.ToString());
    }
}
