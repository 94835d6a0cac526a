namespace UnityTools.Data
{
    /// <summary>
    /// 任务配置 (Config/Task)
    /// </summary>
    public class TaskModel
    {
        public int ID;
        public TaskType TaskType;
        /// <summary>
        /// TaskSystem marks the task over once its recorded count reaches this.
        /// </summary>
        public int Count;//目标数量
        public string Dec;
        public string AwardGroup;//"类型-数量|..."
    }
}
