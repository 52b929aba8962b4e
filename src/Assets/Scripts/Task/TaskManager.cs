/*
 * Keeps the player's task lists in step with the server. A task-list request (ID 200) is answered
 * in NetMessageRecieveEvent, which empties the growth, daily and activity dictionaries, looks each
 * returned task up in one of two configs and files it by type. Award (201) and status-update (202)
 * replies go through the same handler and then ask for the list again. After a list loads,
 * listeners learn whether a new task exists, window-open listeners are told, and one-shot
 * list-change callbacks run. Initialize must run first, since it builds the dictionaries and
 * configs and hooks the UI, network and level-change events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;

public class TaskManager : IDisposable, ManagerInterface
{
    /// <summary>
    /// Two config sources: taskConfig loads the default task table and taskActConfig loads the
    /// ActiveTask table; NetMessageRecieveEvent picks between them by task id range.
    /// </summary>
    TaskConfig taskConfig = null;
    TaskConfig taskActConfig = null;

    public TaskManager()
    {

    }

    TaskListDelegate tlistDele = null;
    Task_GoDelegate task_godelegate = null;

    /// <summary>
    /// Tasks the caller has picked; the dictionary stays null until the first AddTaskToChooseList
    /// creates it.
    /// </summary>
    private Dictionary<int, TaskInfo> choosetaskList = null;
    /// <summary>
    /// Listeners for TaskEventEnum.TaskListChange; each gets the IsExistNewTask result after a
    /// successful list load.
    /// </summary>
    System.Action<bool> onExistNewTaskDelegate = null;
    /// <summary>
    /// Listeners for TaskEventEnum.OpenTaskWindow; called with true after each successful list
    /// load.
    /// </summary>
    System.Action<bool> onOpenWindow = null;
    /// <summary>
    /// One-shot callbacks: invoked with null after the next successful list load, then the whole
    /// chain is set to null.
    /// </summary>
    System.Action<object> taskListChangeDelegate = null;

    /// <summary>
    /// 成长任务列表
    /// </summary>
    public Dictionary<int, TaskInfo> GrouthTaskList
    {
        get
        {
            return grouthTaskList;
        }
    }
    /// <summary>
    /// 每日任务列表
    /// </summary>
    public Dictionary<int, TaskInfo> DailyTaskList
    {
        get
        {
            return dailyTaskList;
        }
    }
    /// <summary>
    /// 活动任务列表
    /// </summary>
    public Dictionary<int, TaskInfo> ActiveTaskList
    {
        get
        {
            return activeTaskList;
        }
    }

    public bool IsSuccessAward
    {
        get
        {
            return isSuccessAward;
        }
    }
    public  bool IsUpdateTaskStatus
    {
        get
        {
            return isUpdateTaskStatus;
        }
    }
    /// <summary>
    /// Set to true when an award reply passes the exception check; nothing in this class sets it
    /// back to false.
    /// </summary>
    bool isSuccessAward = false;
    /// <summary>
    /// Set to true when a status-update reply passes the exception check; nothing in this class
    /// sets it back to false.
    /// </summary>
    bool isUpdateTaskStatus = false;
    /// <summary>
    /// Scratch slot reused for each parsed task; after parsing it still holds the last looked-up
    /// TaskInfo.
    /// </summary>
    TaskInfo task;
    Dictionary<int, TaskInfo> dailyTaskList = null;
    Dictionary<int, TaskInfo> grouthTaskList = null;
    Dictionary<int, TaskInfo> activeTaskList = null;

    /// <summary>
    /// Only the two listed enum values subscribe a handler; any other TaskEventEnum value is
    /// ignored, and UnRegistEvent mirrors this.
    /// </summary>
    public void RegisterEvent(TaskEventEnum taskEventEnum, System.Action<bool> OnTaskChangeStateEvent)
    {
        switch (taskEventEnum)
        {
            case TaskEventEnum.TaskListChange:
                onExistNewTaskDelegate += OnTaskChangeStateEvent;
                break;
            case TaskEventEnum.OpenTaskWindow:
                onOpenWindow += OnTaskChangeStateEvent;
                break;
        }
    }
    public void UnRegistEvent(TaskEventEnum taskEventEnum, System.Action<bool> OnTaskChangeStateEvent)
    {
        switch (taskEventEnum)
        {
            case TaskEventEnum.TaskListChange:
                onExistNewTaskDelegate -= OnTaskChangeStateEvent;
                break;
            case TaskEventEnum.OpenTaskWindow:
                onOpenWindow -= OnTaskChangeStateEvent;
                break;
        }
    }
    public void RegistTaskListChangeList(System.Action<object> effectTaskListEvent)
    {
        taskListChangeDelegate += effectTaskListEvent;
    }
    public void UnRegistTaskListChangeList(System.Action<object> effectTaskListEvent)
    {
        taskListChangeDelegate -= effectTaskListEvent;
    }

    /// <summary>
    /// Dictionaries and configs are created only when null, so a second call keeps the existing
    /// objects but reloads both configs and calls the three registration methods again.
    /// </summary>
    public void Initialize()
    {
        if (this.GrouthTaskList == null)
        {
            grouthTaskList = new Dictionary<int, TaskInfo>();
        }
        if (this.DailyTaskList == null)
        {
            dailyTaskList = new Dictionary<int, TaskInfo>();
        }
        if (this.ActiveTaskList == null)
        {
            activeTaskList = new Dictionary<int, TaskInfo>();
        }
        if (this.taskConfig == null)
        {
            taskConfig = new TaskConfig();
        }

        if (taskActConfig == null)
        {
            taskActConfig = new TaskConfig();
        }
        taskConfig.LoadConfig();
        taskActConfig.LoadConfig(TaskType.ActiveTask);
        GameManager.GetInstance().WindowEventManager.RegisterUIMessage(OnRecieveUIMessageHandle);
        GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(this.NetMessageRecieveEvent);
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.LevelChange, OnTaskListChange);
    }

    /// <summary>
    /// Disposes both configs and empties the dictionaries without setting them to null, then
    /// removes the UI and network handlers.
    /// </summary>
    public void Dispose()
    {
        if (taskConfig != null)
        {
            taskConfig.Dispose();
        }
        if (taskActConfig != null)
        {
            taskActConfig.Dispose();
        }
        if (this.GrouthTaskList != null)
        {
            GrouthTaskList.Clear();
        }
        if (this.DailyTaskList != null)
        {
            DailyTaskList.Clear();
        }
        if (this.ActiveTaskList != null)
        {
            ActiveTaskList.Clear();
        }
        GameManager.GetInstance().WindowEventManager.UnRegisterUIMessage(OnRecieveUIMessageHandle);
        GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(this.NetMessageRecieveEvent);
    }

    public void OnRecieveUIMessageHandle(NGUIMessage message)
    {
        if (message.SourceWindowName == string.Empty
            && message.windowMessageType == UIEventMessage.UIMessageTypeEnum.openMessage)
        {
        }

    }



    /// <summary>
    /// 玩家等级变化，引起任务刷新
    /// </summary>
    /// <param name="playerInfo"></param>
    /// <param name="playerEvent"></param>
    void OnTaskListChange(PlayerDataClass.PlayerInfo playerInfo, PlayerEventEnum playerEvent)
    {
        // Any level change re-fetches the whole task list from the server.
        GetTaskList();
    }

    /// <summary>
    /// 根据ID查询任务信息
    /// </summary>
    /// <param name="taskId"></param>
    /// <returns></returns>
    public TaskInfo GetTaskInfoById(TaskType taskType, int taskId)
    {
        TaskInfo taskInfo = null;

        switch (taskType)
        {
            case TaskType.DailyTask:
                if(DailyTaskList.ContainsKey(taskId))
                {
                    return DailyTaskList[taskId];
                }
                break;
            case TaskType.ActiveTask:
                if (ActiveTaskList.ContainsKey(taskId))
                {
                    return ActiveTaskList[taskId];
                }
                break;
            case TaskType.GrouthTask:
                if (GrouthTaskList.ContainsKey(taskId))
                {
                    return GrouthTaskList[taskId];
                }
                break;
        }
        return taskInfo;
    }


    public NetRequestNode CreateGetAllTaskDataRequestNode()
    {

        // The node's ID 200 is what routes the reply to the task-list branch of
        // NetMessageRecieveEvent.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/task/TaskList";
        Hashtable table = new Hashtable();
        table.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode((NGUI_windowBase)null, 
            "TaskList",
            200, url, table);
        return node;
    }

    /// <summary>
    /// 获取任务列表
    /// </summary>
    public void GetTaskList()
    {
        // Drops any queued request nodes and turns off full-screen loading before the list request
        // starts.
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);

        CreateGetAllTaskDataRequestNode();

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }


    private delegate void TaskListDelegate(TaskInfo task);

    /// <summary>
    /// Files a task by task_type: 1 goes to growth, 2 to daily and 3 to activity, and any other
    /// type is dropped. An id already in the target dictionary throws, which stops the rest of the
    /// list from being filed.
    /// </summary>
    private void TaskClassficationHandle(TaskInfo task)
    {
        switch (task.task_type)
        {
            case 1:
                {
                    if (GrouthTaskList.ContainsKey(task.task_id) == false)
                    {
                        GrouthTaskList.Add(task.task_id, task);
                    }
                    else
                    {
                        throw new Exception("There exist two same task :" + task.task_id);
                    }

                }
                break;
            case 2:
                {
                    if (DailyTaskList.ContainsKey(task.task_id) == false)
                    {
                        DailyTaskList.Add(task.task_id, task);
                    }
                    else
                    {
                        throw new Exception("There exist two same task :" + task.task_id);
                    }
                }
                break;
            case 3:
                {
                    if (ActiveTaskList.ContainsKey(task.task_id) == false)
                    {
                        ActiveTaskList.Add(task.task_id, task);
                    }
                    else
                    {
                        throw new Exception("There exist two same task :" + task.task_id);
                    }
                }
                break;
        }
    }


    /// <summary>
    /// 网络请求包收到包 的 回调
    /// </summary>
    /// <param name="netRequest"></param>
    /// <param name="state"></param>
    void NetMessageRecieveEvent(NetRequestNode netRequest, net_state state)
    {
        //任务列表
        if (netRequest.ID == 200)
        {
            // The lists are emptied before the reply is checked, so a failed reply leaves all
            // three empty until the next successful load.
            grouthTaskList.Clear();
            dailyTaskList.Clear();
            activeTaskList.Clear();

            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
            {
                TaskInfoNetData taskNetData = JsonMapper.ToObject<TaskInfoNetData>(netRequest.FormatResultText);
                foreach (var taskItem in taskNetData.task_list)
                {
                    // Ids within ResourceManager's activity range, bounds included, come from the
                    // activity config and every other id from the default config; an id the chosen
                    // config doesn't know gives null and is skipped.
                    if (taskItem.task_id >= ResourceManager.ActivityTaskStartId && taskItem.task_id <= ResourceManager.ActivityTaskEndId)
                    {
                        task = taskActConfig.GetTaskInfoById(taskItem.task_id);
                    }
                    else
                    {
                        task = taskConfig.GetTaskInfoById(taskItem.task_id);
                    }

                    if (task != null)
                    {
                        // Status and progress go through ToString and are stored as strings;
                        // IsExistNewTask compares these strings, so status 0 is stored as "0".
                        task.task_status = taskItem.task_status.ToString();
                        task.task_prog = taskItem.task_prog.ToString();
                        TaskClassficationHandle(task);
                    }
                }

                // The request's own finish callback runs before any registered listener is told.
                if (netRequest.onLoadRequestFinish != null)
                {
                    netRequest.onLoadRequestFinish(null);
                }


                //回调是否存在新任务
                if (onExistNewTaskDelegate != null)
                {
                    onExistNewTaskDelegate(IsExistNewTask());
                }

                //回调打开任务窗口
                if (onOpenWindow != null)
                {
                    // The task window control then unsubscribes its ProofOpenWindow, so that
                    // handler fires for one list load only; other subscribers stay.
                    onOpenWindow(true);
                    TaskWindowControl control = GameManager.GetInstance().UIControlManager.GetControl<TaskWindowControl>() as TaskWindowControl;
                    if (control != null)
                    {
                        UnRegistEvent(TaskEventEnum.OpenTaskWindow, control.ProofOpenWindow);
                    }
                }

                if (taskListChangeDelegate != null)
                {
                    taskListChangeDelegate(null);
                    // Cleared after the call, so anything added through RegistTaskListChangeList
                    // fires once.
                    taskListChangeDelegate = null;
                }
            }
        }

        //领奖
        if (netRequest.ID == 201)
        {
            Debug.Log(netRequest.ToString());
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
            {
                // After a successful award the list is re-fetched, and the request's finish
                // callback is queued as a one-shot list-change callback. The caller therefore
                // hears back when the refreshed list is handled, not at this point.
                isSuccessAward = true;
                this.GetTaskList();

                RegistTaskListChangeList(netRequest.onLoadRequestFinish);
            }
        }

        //更新任务状态 到进行中
        if (netRequest.ID == 202)
        {
            Debug.Log(netRequest.ToString());
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
            {
                // On success the request's finish callback gets "-1" at once; the list is
                // re-fetched whether the update passed the check or not.
                isUpdateTaskStatus = true;
                netRequest.onLoadRequestFinish("-1");
            }
            this.GetTaskList();
        }
    }

    /// <summary>
    /// The first task added also creates the dictionary; adding a task id already present throws.
    /// </summary>
    public void AddTaskToChooseList(TaskInfo task)
    {
        if (this.choosetaskList == null)
        {
            choosetaskList = new Dictionary<int, TaskInfo>();
            choosetaskList.Add(task.task_id, task);
        }
        else
        {
            if (choosetaskList.ContainsKey(task.task_id) == false)
            {
                choosetaskList.Add(task.task_id, task);
            }
            else
            {
                throw new Exception("There exist two same task :" + task.task_id);
            }
        }
    }

    /// <summary>
    /// A null task or a list that was never created is only logged; removing an id that isn't in
    /// the list does nothing.
    /// </summary>
    public void RemoveTaskFromChooseList(TaskInfo task)
    {
        if (task == null)
        {
            Debug.Log("task is null");
            return;
        }

        Debug.Log("task id is   " + task.task_id);
        if (this.choosetaskList == null)
        {
            Debug.Log("choosetaskList is null");
            return;
        }

        choosetaskList.Remove(task.task_id);

    }

    public void ReceiveGotoMessageHandle(TaskInfo task, message_type mess)
    {

    }

    /// <summary>
    /// 探测是否存在新任务
    /// </summary>
    public bool IsExistNewTask()
    {

        foreach (var taskItem in GrouthTaskList.Keys)
        {
            if ("0" == GrouthTaskList[taskItem].task_status || GrouthTaskList[taskItem].task_prog == GrouthTaskList[taskItem].task_allprog)
            {
                return true;
            }
        }
        foreach (var taskItem in DailyTaskList.Keys)
        {
            if ("0" == DailyTaskList[taskItem].task_status || DailyTaskList[taskItem].task_prog == DailyTaskList[taskItem].task_allprog)
            {
                return true;
            }
        }
        foreach (var taskItem in ActiveTaskList.Keys)
        {
            if ("0" == ActiveTaskList[taskItem].task_status || ActiveTaskList[taskItem].task_prog == ActiveTaskList[taskItem].task_allprog)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 更新任务状态从未完成到进行中
    /// </summary>
    /// <param name="task"></param>
    public void UpdateTaskStatus(TaskInfo task, System.Action<object> onUpdateTaskToIngFailEvent, System.Action<object> onUpdateTaskToIngScuess)
    {

        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/task/TaskNewToIng";
        Hashtable table = new Hashtable();
        table.Add("task_id", task.task_id);
        table.Add("type", task.task_type);
        table.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("TaskFromNewToIng",
             202, url, table);

        node.onLoadRequestError = onUpdateTaskToIngFailEvent;
        node.onLoadRequestFinish = onUpdateTaskToIngScuess;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="task"></param>
    public void GetTaskAward(TaskInfo task, System.Action<object> onGetTaskAwardFailEvent, System.Action<object> onGetTaskAwardScuess)
    {
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/task/TaskAward";
        Hashtable table = new Hashtable();
        table.Add("task_id", task.task_id);
        table.Add("type", task.task_type);
        table.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);


        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("TaskAward",
          201, url, table);

        node.onLoadRequestError = onGetTaskAwardFailEvent;
        node.onLoadRequestFinish = onGetTaskAwardScuess;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }


    private delegate TaskInfo Task_GoDelegate(string task_go);
}
