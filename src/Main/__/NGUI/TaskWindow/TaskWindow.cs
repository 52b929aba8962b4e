/*
 * Task panel window with two views: a list view that rebuilds one bar per task from the task
 * manager's growth, daily or active dictionaries, and a detail view for one chosen bar. Bars are
 * named by the list builders with a letter prefix plus the task id. When a bar is clicked,
 * ButtonEventBase routes it by that first letter, and InitTaskDetailPanel parses the rest of the
 * name as the id to look up. The detail view stores the chosen task in
 * TaskWindowControl.currentTask, which the go and award buttons read back. currentTaskType,
 * chooseTask and the saved scroll state link the list and detail steps, so the detail buttons
 * depend on a bar having been clicked first.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Collections;

public class TaskWindow : NGUI_windowBase
{
    public UILabel doenProc;
    public UILabel taskDescription;
    public UILabel exp;
    public UILabel goldcoin;
    public UILabel goldpaper;
    public UILabel taskname;
    public Transform tasklisttable;
    public  Transform dailyTask;
    public  Transform activeTask;
    public Transform grouthTask;
    public Transform toolsTrans;
    public Transform sureButton;
    public Transform goButton;
    public GameObject tweenTaskList;
    public GameObject tweenTaskDetail;
    public GameObject taskBar;
    public GameObject toolBar;
    public GameObject awardButton;

    //任务类型
	TaskType currentTaskType;
    
    /// <summary>
    /// Fetched lazily by the go button and GoToButtonHandle; InitTaskDetailPanel refetches it on
    /// every bar click.
    /// </summary>
    TaskWindowControl taskwinContol;
    
    /// <summary>
    /// Bar clicked last; the award handler reads its task and the status-update success handler
    /// hides its tag.
    /// </summary>
    public GameObject chooseTask;

    /// <summary>
    /// Read by OnLoadingSuccessEvent to decide whether the reply belongs to a status update.
    /// </summary>
    TaskOperateType operateType;

    [HideInInspector]
    public List<GameObject> toolbarList;

    public enum TaskOperateType
    {
        UpdateTaskStatus,       //更新任务状态
        Award                   //领取奖励
    }
    public UIScrollBar scrollBar;
    public UIDraggablePanel dragPanel;
    public UIPanel taskPanel;

    Vector3 panelOrginalPos = Vector3.zero;

    /// <summary>
    /// Guards the one-time capture of the panel's starting position and clip range across repeated
    /// init calls.
    /// </summary>
    bool isInit = false;

    Vector4 panelClip;

    /// <summary>
    /// Scroll position and clip range saved when a bar is clicked and restored by the sure button,
    /// so returning to the list keeps the reader's place.
    /// </summary>
    Vector3 prePanelPos;
    Vector4 prePanelClip;
    
    /// <summary>
    /// Each open rebuilds the growth list and shows only the tabs whose task dictionary has
    /// entries; for example, an empty ActiveTaskList hides the active tab.
    /// </summary>
    protected override void init()
    {
        base.init();
        // First call only; later calls keep the values taken from the panel as it first appeared.
        if (!isInit)
        {
            isInit = true;
            panelOrginalPos = taskPanel.transform.localPosition;
            panelClip = taskPanel.clipRange;
        }
        InitGrouthTaskPanel();
     
        if (GameManager.GetInstance().TaskManager.ActiveTaskList.Count == 0)
        {
            activeTask.gameObject.SetActive(false);
        }
        else
        {
            activeTask.gameObject.SetActive(true);
        }

        if (GameManager.GetInstance().TaskManager.DailyTaskList.Count == 0)
        {
            dailyTask.gameObject.SetActive(false);
        }
        else
        {
            dailyTask.gameObject.SetActive(true);
        }

        if (GameManager.GetInstance().TaskManager.GrouthTaskList.Count == 0)
        {
            grouthTask.gameObject.SetActive(false);
        }
        else
        {
            grouthTask.gameObject.SetActive(true);
        }

        //默认显示成长任务
        currentTaskType = TaskType.GrouthTask;
    }
    void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }
    /// <summary>
    /// Routes by button name. The tab checks, the bar-prefix check and the named-button chain are
    /// separate if statements, so every name is also tested for a bar prefix; tab names start with
    /// 'B' and pass through it.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        //每日任务窗口
        if (button.name == "ButtonDaily")
        {
            // Each tab hides the detail view, shows the list, switches type, rebuilds the bars and
            // scrolls back to the top.
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            EnabelTaskDeTail(2);
            EnabelTaskList(1);
            currentTaskType = TaskType.DailyTask;
            InitDailyTaskPanel();
            scrollBar.scrollValue = 0;
        }
        if (button.name == "ButtonActive")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            EnabelTaskDeTail(2);
            EnabelTaskList(1);
            currentTaskType = TaskType.ActiveTask;
            InitActiveTaskPanel();
            scrollBar.scrollValue = 0;
        }
        //成长任务窗口
        else if (button.name == "ButtonGrouth")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            EnabelTaskDeTail(2);
            EnabelTaskList(1);
            currentTaskType = TaskType.GrouthTask;
            InitGrouthTaskPanel();
            scrollBar.scrollValue = 0;
        }
        //任务按钮的点击处理,
		if (button.name.Substring(0, 1) == "x" || button.name.Substring(0, 1) == "y" || button.name.Substring(0, 1) == "z" ||
             button.name.Substring(0, 1) == "T")
        {
            // Bars carry an x, y or z prefix from the list builders. The scroll state is saved
            // before the view switches to detail.
            addSoundForBtn();
            chooseTask = button;

            prePanelPos = taskPanel.transform.localPosition;
            prePanelClip = taskPanel.clipRange;

            InitTaskDetailPanel(button);
        }
        else if (button.name == "ButtonSure")
        {
            addSoundForBtn();
            EnabelTaskDeTail(2);
            EnabelTaskList(1);
            // Rebuilding re-reads the task manager's dictionary for the current tab before the
            // list is shown again.
            switch (currentTaskType)
            {
                case TaskType.ActiveTask:
                    InitActiveTaskPanel();
                    break;
                case TaskType.GrouthTask:
                    InitGrouthTaskPanel();
                    break;
                case TaskType.DailyTask:
                    InitDailyTaskPanel();
                    break;
                default:
                    break;
            }

            // Restored after the rebuild so the new list appears at the position saved when the
            // bar was clicked.
            taskPanel.transform.localPosition = prePanelPos;
            taskPanel.clipRange = prePanelClip;

        }
        else if (button.name == "ButtonTo")
        {
            addSoundForBtn();
            if (taskwinContol == null)
            {
                taskwinContol = GameManager.GetInstance().UIControlManager.GetControl<TaskWindowControl>() as TaskWindowControl;
            }

            taskwinContol.ButtonGoHandle();
        }
        else if (button.name == "ButtonAward")
        {
            addSoundForBtn();
            // The callback runs after the award request. It shows the reward banner and rebuilds
            // the list, then credits exp and coins from the chosen bar's task and paper from the
            // controller's currentTask. It adds each task_award tool to the warehouse before
            // refreshing the title bar.
            GameManager.GetInstance().TaskManager.GetTaskAward(chooseTask.GetComponent<TaskBarInit>().task, null, (obj) =>
            {
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@task004"));
                EnabelTaskDeTail(2);
                EnabelTaskList(1);
                switch (currentTaskType)
                {
                    case TaskType.ActiveTask:
                        DestoyTaskList();
                        InitActiveTaskPanel();
                        break;
                    case TaskType.GrouthTask:
                        DestoyTaskList();
                        InitGrouthTaskPanel();
                        break;
                    case TaskType.DailyTask:
                        DestoyTaskList();
                        InitDailyTaskPanel();
                        break;
                    default:
                        break;
                }
                TitleWindowControl titleCtrl = GameManager.GetInstance().UIControlManager.GetControl("TitleWindowControl") as TitleWindowControl;
                // decimal.Parse turns the reward text into amounts; for example, exp "150" raises
                // current_exp by 150. Text that is not a number throws.
                GameManager.GetInstance().PlayerManager.playerInfo.current_exp += decimal.Parse(chooseTask.GetComponent<TaskBarInit>().task.exp);
                GameManager.GetInstance().PlayerManager.playerInfo.gold_count += decimal.Parse(chooseTask.GetComponent<TaskBarInit>().task.coins);
                // int.Parse accepts whole numbers here; for example, goldpaper "20" adds 20 to
                // RMB_count.
                GameManager.GetInstance().PlayerManager.playerInfo.RMB_count += int.Parse(taskwinContol.currentTask.goldpaper);
                TaskInfo taskInfo = taskwinContol.currentTask;
                foreach (PVZ_TaskAward taskAward in taskInfo.task_award)
                {
                    GameManager.GetInstance().WareHouseManager.AddTool(taskAward.Id, taskAward.Count);
                }
                titleCtrl.titlewin.ShowPlayerExpInfo(GameManager.GetInstance().PlayerManager.playerInfo);
            });
        }
        else if (button.name == "Button_Close")
        {
            addSoundForBtn();
            // The cast result is used without a null check, so a CaveCtrl control must be
            // registered for the close button to work.
            CaveCtrl caveCtrl = GameManager.GetInstance().UIControlManager.GetControl("CaveCtrl") as CaveCtrl;
            caveCtrl.IsOpenCaveWindowFormCaveTask = false;
        }
    }
    /// <summary>
    /// Coroutine that waits one second of scaled time, then asks the UITable to lay out its
    /// children again.
    /// </summary>
    IEnumerator RepositionUI()
    {
        Debug.Log("enter");
        yield return new WaitForSeconds(1f);
        Debug.Log("waited");
        tasklisttable.gameObject.GetComponent<UITable>().repositionNow = true;
        Debug.Log("waited Update");
    }

    void TaskCommonHandel(TaskInfo task)
    {

    }
    /// <summary>
    /// Clears the table, then spawns a bar per growth task and names it by state: 'z' for status
    /// "1", 'x' when task_prog equals task_allprog, 'y' for status "0". Later checks overwrite
    /// earlier ones; for example, id 12 with status "1" and progress 3/3 becomes 'x12', but with
    /// status "0" and 3/3 it ends as 'y12'.
    /// </summary>
    private void InitGrouthTaskPanel()
    {
        DestoyTaskList();
        Dictionary<int, TaskInfo> dailyTaskList = new Dictionary<int, TaskInfo>();
        dailyTaskList = GameManager.GetInstance().TaskManager.GrouthTaskList;
        Debug.LogError("InitGrouthTask::::TaskManager.GrouthTaskList.Count::::" + GameManager.GetInstance().TaskManager.GrouthTaskList.Count);
        Debug.LogError(dailyTaskList.Count);
        int doneCountint = 0;
        foreach (int id in dailyTaskList.Keys)
        {
            // Bars are cloned from the taskBar template, activated and parented under the table
            // with unit scale. A bar matching none of the branches below keeps its instantiated
            // name.
            GameObject currentTaskBar = Instantiate(taskBar, transform.position, transform.rotation) as GameObject;
            currentTaskBar.SetActive(true);

            currentTaskBar.transform.parent = tasklisttable;;
            currentTaskBar.transform.localScale = Vector3.one;
            currentTaskBar.GetComponent<NGUI_buttonBase>().fatherWindow = this;
            currentTaskBar.GetComponent<TaskBarInit>().init(dailyTaskList[id]);
            // Growth bars hide the tag for any status other than "0"; finished tasks turn it back
            // on with the 'doen' sprite.
            if (dailyTaskList[id].task_status != "0")
            {
                currentTaskBar.transform.FindChild("TaskTag").gameObject.SetActive(false);
            }
            if (dailyTaskList[id].task_status == "1")
            {
                currentTaskBar.name = "z" + dailyTaskList[id].task_id;
            }
            if (dailyTaskList[id].task_prog == dailyTaskList[id].task_allprog)
            {
                doneCountint++;
                currentTaskBar.name = "x" + dailyTaskList[id].task_id;
                currentTaskBar.transform.FindChild("TaskTag").gameObject.SetActive(true);
                currentTaskBar.transform.FindChild("TaskTag").gameObject.GetComponent<UISprite>().spriteName = "doen";
            }
            if (dailyTaskList[id].task_status == "0")
            {
                currentTaskBar.name = "y" + dailyTaskList[id].task_id;
            }
        }
        // Asks the UITable to lay the new bars out again.
        tasklisttable.gameObject.GetComponent<UITable>().repositionNow = true;
    }
    /// <summary>
    /// Same naming as the growth list, but the tag is hidden only for status "1". A finished task
    /// changes the sprite without re-enabling the tag, so a finished status-"1" bar keeps its tag
    /// hidden.
    /// </summary>
    private void InitDailyTaskPanel()
    {
        DestoyTaskList();
        Dictionary<int, TaskInfo> DailyTaskList = new Dictionary<int, TaskInfo>();
        DailyTaskList = GameManager.GetInstance().TaskManager.DailyTaskList;
        Debug.LogError(DailyTaskList.Count);
        int doneCountint = 0;
        foreach (int id in DailyTaskList.Keys)
        {
            GameObject currentTaskBar = Instantiate(taskBar, transform.position, transform.rotation) as GameObject;
            currentTaskBar.SetActive(true);

            currentTaskBar.transform.parent = tasklisttable; ;
            currentTaskBar.transform.localScale = Vector3.one;
            currentTaskBar.GetComponent<NGUI_buttonBase>().fatherWindow = this;
            currentTaskBar.GetComponent<TaskBarInit>().init(DailyTaskList[id]);
            if (DailyTaskList[id].task_status == "1")
            {
                currentTaskBar.name = "z" + DailyTaskList[id].task_id;
                currentTaskBar.transform.FindChild("TaskTag").gameObject.SetActive(false);
            }
            if (DailyTaskList[id].task_prog == DailyTaskList[id].task_allprog)
            {
                doneCountint++;
                currentTaskBar.name = "x" + DailyTaskList[id].task_id;
                currentTaskBar.transform.FindChild("TaskTag").gameObject.GetComponent<UISprite>().spriteName = "doen";
            }
            if (DailyTaskList[id].task_status == "0")
            {
                currentTaskBar.name = "y" + DailyTaskList[id].task_id;
            }
        }
        tasklisttable.gameObject.GetComponent<UITable>().repositionNow = true;
    }
    /// <summary>
    /// Same rules as the daily list: status "1" hides the tag, a finished task only swaps the
    /// sprite, and the last matching check sets the name prefix.
    /// </summary>
    private void InitActiveTaskPanel()
    {
        DestoyTaskList();
        Dictionary<int, TaskInfo> activeTaskList = new Dictionary<int, TaskInfo>();
        activeTaskList = GameManager.GetInstance().TaskManager.ActiveTaskList;

        foreach (int id in activeTaskList.Keys)
        {
            GameObject currentTaskBar = Instantiate(taskBar, transform.position, transform.rotation) as GameObject;
            currentTaskBar.SetActive(true);

            currentTaskBar.transform.parent = tasklisttable; ;
            currentTaskBar.transform.localScale = Vector3.one;
            currentTaskBar.GetComponent<NGUI_buttonBase>().fatherWindow = this;
            currentTaskBar.GetComponent<TaskBarInit>().init(activeTaskList[id]);

            if (activeTaskList[id].task_status == "1")              // 进行中
            {
                currentTaskBar.name = "z" + activeTaskList[id].task_id;
                currentTaskBar.transform.FindChild("TaskTag").gameObject.SetActive(false);
            }
            if (activeTaskList[id].task_prog == activeTaskList[id].task_allprog)    // 完成
            {
                currentTaskBar.transform.FindChild("TaskTag").gameObject.GetComponent<UISprite>().spriteName = "doen";
                currentTaskBar.name = "x" + activeTaskList[id].task_id;
            }
            if (activeTaskList[id].task_status == "0")
            {
                currentTaskBar.name = "y" + activeTaskList[id].task_id;
            }
        }
        tasklisttable.gameObject.GetComponent<UITable>().repositionNow = true;
    }

    /// <summary>
    /// 选中taskid的奖励物和已有物等设定
    /// </summary>
    /// <param name="button">选中按钮</param>
    public void InitTaskDetailPanel(GameObject button)
    {
        
        // Earlier reward icons are removed first so each detail view shows only one task's
        // rewards.
        DestroyToolList();
        Debug.Log(button.name);
        // The bar name minus its prefix letter is the task id; for example, 'x12' gives 12. A name
        // whose rest is not an integer throws.
        int taskId = int.Parse(button.name.Substring(1));
        Debug.LogError("taskId:::" + taskId);
        
        //任务的类型
        Debug.LogError("currentTaskType::::::" + currentTaskType.ToString());

        // Looked up in the dictionary for currentTaskType, so the tab must not change between
        // building the list and the click.
        TaskInfo taskDetail = GameManager.GetInstance().TaskManager.GetTaskInfoById(currentTaskType, taskId);
        if (taskDetail == null)
        {
            Debug.LogError("taskDetail is null");
        }
        else
        {
            Debug.LogError("taskDetail is not null");
        }
        // The controller is fetched by its type name, which matches GetControlName in
        // TaskWindowControl. The currentTask set here is what the go and award handlers read.
        taskwinContol = GameManager.GetInstance().UIControlManager.GetControl(typeof(TaskWindowControl).ToString()) as TaskWindowControl;
        if (taskwinContol != null)
        {
            taskwinContol.currentTask = taskDetail;
        }
        // Opening a task with status "0" reports it to the task manager, and operateType lets the
        // success handler hide the bar's tag.
        if (taskDetail.task_status == "0")
        {
            GameManager.GetInstance().TaskManager.UpdateTaskStatus(taskDetail, OnLoadingFailEvent, OnLoadingSuccessEvent);
            operateType = TaskOperateType.UpdateTaskStatus;
        }
        // Swaps to the detail view, then chooses between the go and award buttons for the task
        // just stored.
        EnabelTaskList(2);
        EnabelTaskDeTail(1);
        
        //判断是否显示前往按钮，领取按钮
        GoToButtonHandle();
        
        taskname.text = taskDetail.task_name;
        doenProc.text = taskDetail.task_prog + "/" + taskDetail.task_allprog;
        taskDescription.text = taskDetail.task_description;
        exp.text = taskDetail.exp;
        goldcoin.text = taskDetail.coins;
        
        goldpaper.text = taskDetail.goldpaper;
        //生成奖励工具
        foreach (PVZ_TaskAward taskAward in taskDetail.task_award)
        {
            // Each reward tool gets a clone of the toolBar template named 'tool' plus its id, and
            // is tracked in toolbarList for later removal.
            GameObject toolIns = Instantiate(toolBar, transform.position, transform.rotation) as GameObject;
            toolIns.SetActive(true);
            toolIns.name = "tool" + taskAward.Id;
            toolbarList.Add(toolIns);
            toolIns.transform.parent = toolsTrans; ;
            toolIns.transform.localScale = Vector3.one;
            
            //工具的图片
			UITexture toolIcon = UnityUtilty.GetNGUIPart<UITexture>(toolIns.transform, "UISprite");
            if (toolIcon != null)
            {
                // The icon is replaced only when the tool manager returns one; otherwise the
                // template's texture stays.
                if (GameManager.GetInstance().ToolManager.GetIconByToolID(taskAward.Id) != null)
                {
                    toolIcon.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(taskAward.Id);
                }
                else
                {
                    Debug.LogError("No Get from toolM");
                }
            }
            toolIns.transform.FindChild("num").gameObject.GetComponent<UILabel>().text = taskAward.Count.ToString();
        }

        //生成奖励物种
        foreach (PVZ_OrgAward orgAward in taskDetail.org_award)
        {
            // Organism rewards reuse the same template, named 'org' plus the id, and share the
            // grid with the tools.
            GameObject orgIns = Instantiate(toolBar, transform.position, transform.rotation) as GameObject;
            orgIns.SetActive(true);
            orgIns.name = "org" + orgAward.Id;
            toolbarList.Add(orgIns);
            orgIns.transform.parent = toolsTrans; ;
            orgIns.transform.localScale = Vector3.one;
            orgIns.transform.localPosition = Vector3.zero;
			UITexture orgIcon = UnityUtilty.GetNGUIPart<UITexture>(orgIns.transform, "UISprite");
            if (orgIcon != null)
            {
                orgIcon.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(orgAward.Id);
            }
			UILabel orgNum = UnityUtilty.GetNGUIPart<UILabel>(orgIns.transform, "num");
            if (orgNum != null)
            {
                orgNum.text = orgAward.Count.ToString();
            }

        }

        // The grid lays out all reward icons again after both loops.
        toolsTrans.GetComponent<UIGrid>().repositionNow = true;
    }
    //前往按钮
    public void GoToButtonHandle()
    {

        //如果任务界面打开后，点击领取玩领取业务按钮会出错
        if (taskwinContol == null)
        {
            taskwinContol = GameManager.GetInstance().UIControlManager.GetControl<TaskWindowControl>() as TaskWindowControl;
        }
        // Go is the default; when progress equals the total, award replaces it. For example, 2/5
        // shows go and 5/5 shows award. This reads currentTask, so InitTaskDetailPanel must have
        // stored it.
        TaskInfo taskDetail = taskwinContol.currentTask;
        EnabelGoButton(1);
        EnabelAwardBtn(2);
        if (taskDetail.task_prog == taskDetail.task_allprog)
        {
            //完成显示领取按钮
            EnabelGoButton(2);
            EnabelAwardBtn(1);
        }
    }
    //显示前往按钮
    public void EnabelGoButton(int type)
    {
        // 1 shows and 2 hides; any other value does nothing. activeInHierarchy is also false under
        // an inactive parent, in which case 1 still calls SetActive.
        switch (type)
        {
            case 1: //显示
                if (!goButton.gameObject.activeInHierarchy)
                {
                    goButton.gameObject.SetActive(true);
                }
                break;
            case 2:
                if (goButton.gameObject.activeInHierarchy)
                {
                    goButton.gameObject.SetActive(false);
                }
                break;
        }
    }
    //控制领取按钮
    public void EnabelAwardBtn(int type)
    {
        // Same 1/2 convention as EnabelGoButton, applied to the award button.
        switch (type)
        {
            case 1: //显示
                if (!awardButton.activeInHierarchy) 
                {
                    awardButton.SetActive(true);
                }
                break;
            case 2:
                if (awardButton.activeInHierarchy)
                {
                    awardButton.SetActive(false);
                }
                break;
        }
    }
    //销毁任务的Item
    public void DestoyTaskList()
    {
        // Walks children from last to first and detaches each one before Destroy. Unity destroys
        // objects at frame end, so the table would otherwise still count the old bars when it
        // repositions.
        for (int i = tasklisttable.GetChildCount() - 1; i >= 0; i--)
        {
            Transform child = tasklisttable.GetChild(i); // 获取子物体
            GameObject childGameObject = child.gameObject;
            childGameObject.transform.parent = null;
            Destroy(childGameObject);
        }
    }
    //销毁任务详细的Item
    public void DestroyToolList()
    {
        // Only objects recorded in toolbarList are destroyed, and the list is cleared afterwards
        // so the next detail view starts empty.
        for (int i = 0; i < toolbarList.Count; i++)
        {
            Destroy(toolbarList[i]);
        }
        toolbarList.Clear();
    }
    void OnLoadingFailEvent(object obj)
    {
        Debug.LogError("后台通信失败");
    }
    void OnLoadingSuccessEvent(object obj)
    {
        //更新任务状态
        if (operateType == TaskOperateType.UpdateTaskStatus)
        {
            // Only a status update hides the chosen bar's tag; other operation types are ignored
            // here.
            chooseTask.transform.FindChild("TaskTag").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示和或者隐藏TaskList这个区域
    /// </summary>
    /// <param name="type"></param>

    private void EnabelTaskList(int type)
    {
        // 1 shows the list area and 2 hides it. The detail helper below uses the same codes, and
        // the handlers pair them so only one area is visible.
        switch (type)
        {
            case 1:
                if (!tweenTaskList.activeInHierarchy)
                {
                    tweenTaskList.SetActive(true);

                }
                break;
            case 2:
                if (tweenTaskList.activeInHierarchy)
                {
                    tweenTaskList.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// //显示和或者隐藏TaskDetail这个区域
    /// </summary>
    /// <param name="type"></param>

    private void EnabelTaskDeTail(int type)
    {
        switch (type)
        {
            case 1:
                if (!tweenTaskDetail.activeInHierarchy)
                {
                    tweenTaskDetail.SetActive(true);
                }
                break;
            case 2:
                if (tweenTaskDetail.activeInHierarchy)
                {
                    tweenTaskDetail.SetActive(false);
                }
                break;
        }
    }

}
