/// <summary>
/// 任务类型,值与任务数据的task_type相同
/// </summary>
public enum TaskType
{
    /// <summary>
    /// 成长任务
    /// </summary>
    GrouthTask = 1,
    /// <summary>
    /// 每日任务
    /// </summary>
    DailyTask = 2,
    /// <summary>
    /// 活动任务
    /// </summary>
    ActiveTask = 3
}
