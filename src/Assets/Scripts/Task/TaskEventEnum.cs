/// <summary>
/// 任务管理的事件类型
/// </summary>
public enum TaskEventEnum
{
    /// <summary>
    /// 任务列表变化(是否有新任务)
    /// </summary>
    TaskListChange,
    /// <summary>
    /// 打开任务窗口
    /// </summary>
    OpenTaskWindow
}
