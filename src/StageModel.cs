using System.Collections.Generic;

namespace UnityTools.Data
{
    /// <summary>
    /// 关卡配置 (Config/Stage), ID 0 为无尽模式
    /// </summary>
    public class StageModel
    {
        public int ID;
        public int LockTime;//限定时间(秒)
        public int LockHp;//限定血量
        public int LockCount;//限定击杀数
        public string AwardGroup;//首通奖励 "类型-数量|..."
        /// <summary>
        /// Keys must be RoleType names; battle code parses them with Enum.Parse.
        /// </summary>
        public List<Dictionary<string, int>> Waves;//每波敌人: 角色类型 -> 数量
    }
}
