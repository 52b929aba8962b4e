/*
 * Drives the main game screen. OpenWindow gets the MainWindow view from the NGUI manager and
 * initialises it, with the first entry handled differently from later ones. It then opens the
 * title and chat controls, opens the new-player guide when the player is flagged new, and runs a
 * one-time initialisation of the game managers. The other Show methods open sibling windows
 * through UIControlManager.GetControl. Task-list changes reach the view as a red-dot flag through
 * a handler that is registered in Init and removed in Dispose. A separate MonoBehaviour moves a
 * balloon object when the player drags.
 */
using System;
using UnityEngine;
using LitJson;

public class MainWindowControl : ControlBase
{
    public bool firstenterGame = true;
    private bool isFirstEnterMainWin = true;//是否第一次进入主界面
    public MainWindow mainwin;
    /// <summary>
    /// Guards InitOtherManager so manager initialisation runs once per instance of this control,
    /// even though OpenWindow runs on every open.
    /// </summary>
    private bool hasInitOtherManager = false;

    /// <summary>
    /// Assigned by ShowPlayerTitleWindow, and chatControl by ShowChatWindow; CloseWindow closes
    /// both through these fields, so it expects OpenWindow to have run first.
    /// </summary>
    private TitleWindowControl titlewinControl;
    private ChatWindowControl chatControl;
    public MainWindowControl()
    {

    }

    public bool isOpen = false;
    public Action<object> OnGetSignDateFinish;
    public Action OnSetSignFinish;
    public bool IsSendSign;
    public int SendSignnum;
    public bool IsFormMainSign;

    public override string GetControlName()
    {
        return this.GetType().ToString();
    }

    protected override void Init()
    {

        base.Init();
        // Paired with the UnRegistEvent in Dispose; while registered, each task-list change is
        // forwarded to the main view as a new-task flag.
        GameManager.GetInstance().TaskManager.RegisterEvent(TaskEventEnum.TaskListChange, ExistNewTaskHandle);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        // Hides the view before closing the chat and title controls that OpenWindow opened
        // alongside it.
        mainwin.HideWindow(true);
        chatControl.CloseWindow();
        titlewinControl.CloseWindow();
    }

    //主界面新任务红点显示
    private void ExistNewTaskHandle(bool IsExistNewTask)
    {
        // The event can arrive before OpenWindow has assigned the view, so it is dropped in that
        // case.
        if (mainwin != null)
            mainwin.ShowExistNewTaskInfo(IsExistNewTask);
    }

    /// <summary>
    /// 打开聊天窗口
    /// </summary>
    public void ShowChatWindow()
    {
        try
        {
            // Kept in a field so CloseWindow can close the chat window together with the main
            // screen.
            chatControl = GameManager.GetInstance().UIControlManager.GetControl<ChatWindowControl>() as ChatWindowControl;
            if (chatControl != null)
            {
                chatControl.OpenWindow();
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    /// <summary>
    /// 打开新手引导对话
    /// </summary>
    public void ShowNewPlayerGuideWindow()
    {
        try
        {
            NewPlayerControl control = GameManager.GetInstance().UIControlManager.GetControl<NewPlayerControl>() as NewPlayerControl;
            // Opens only when the guide is not already open, so reopening the main screen does not
            // restart it; each opening starts a fresh GuideStep at MainWinW1.
            if (control != null && control.isOpen==false)
            {
                control.guideStep = new GuideStep();
                control.guideStep.stepNo = NewPlayerStep.MainWinW1;
                control.OpenWindow();
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    /// <summary>
    /// 打开称号界面
    /// </summary>
    public void ShowPlayerTitleWindow()
    {
        // Kept in a field for the same reason as chatControl: CloseWindow closes it with the main
        // screen.
        titlewinControl = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
        if (titlewinControl != null)
        {
            titlewinControl.OpenWindow();
        }
    }

    /// <summary>
    /// 打开任务按钮
    /// </summary>
    public void ShowTaskWindow()
    {
        TaskWindowControl taskWinControl = GameManager.GetInstance().UIControlManager.GetControl<TaskWindowControl>() as TaskWindowControl;
        if (taskWinControl != null)
        {
            taskWinControl.OpenWindow();
        }
    }

    /// <summary>
    /// 打开药草横的按钮
    /// </summary>
    public void ShowWareHouseWindow()
    {
        WareHouseWinContol wareHouseWinConto = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
        if (wareHouseWinConto != null)
        {
            wareHouseWinConto.OpenWindow();
        }
    }

    //打开强化大师窗口
    public void ShowStrenthFaWindow()
    {
        StenthFactoryWinContr control = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        if (control != null)
        {
            control.OpenWindow();
        }
    }

    //打开天赋树窗口
    public void ShowPlantGeniusWindow()
    {
        TalentWindowControl control = GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl;
        if (control != null)
        {
            control.OpenWindow();
        }
    }
    protected override void EventNetMessage(NetRequestNode netNode, net_state state)
    {
        base.EventNetMessage(netNode, state);
    }
    /// <summary>
    /// 滑动场景地面
    /// </summary>
    public void ScrollMainWindow(bool isScrollToRight)
    {
        // True moves the scene right; the left move passes 1f, whose meaning is defined in
        // MainWindow.
        if (isScrollToRight)
        {
            mainwin.MoveMainScreenToRight();
        }
        else
        {
            mainwin.MoveMainScreenToLeft(1f);
        }
    }
    /// <summary>
    /// 销毁加载界面时触发
    /// </summary>
    private void OnDestroyLoadingEvent()
    {
        // Unsubscribes first, so the render-queue setup runs once for the subscription made on
        // first entry.
        GameManager.GetInstance().LoadingManager.OnDestroyEvent -= OnDestroyLoadingEvent;
        mainwin.SetMainRenderQueue();
    }

    //打开主窗口
    public override void OpenWindow()
    {
        base.OpenWindow();
        // The view may come back null, in which case initialisation is skipped but the title and
        // chat windows are still opened below.
        mainwin = GameManager.GetInstance().NGUIManager.OpenWindow<MainWindow>("MainWindow");
        if (mainwin != null)
        {
            //第一次进入游戏
            if (isFirstEnterMainWin == true)
            {
                isFirstEnterMainWin = false;
                // On first entry, render-queue setup waits until the loading screen is destroyed,
                // and InitMainWindow gets false; later entries pass true.
                GameManager.GetInstance().LoadingManager.OnDestroyEvent += OnDestroyLoadingEvent;
                mainwin.InitMainWindow(this, false);
            }
            else
            {
                mainwin.InitMainWindow(this, true);
            }
        }
        //新手状态
        if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)
        {
            ShowNewPlayerGuideWindow();
        }
        ShowPlayerTitleWindow();
        ShowChatWindow();
        //初始化业务管理
        InitOtherManager();
    }

    /// <summary>
    /// 界面打开 就初始化管理
    /// </summary>
    private void InitOtherManager()
    {
        // Runs its body only on the first OpenWindow of this control instance.
        if (!hasInitOtherManager)
        {
            hasInitOtherManager = true;

            GameManager.GetInstance().ChatManager.Initialize();
            GameManager.GetInstance().CaveManager.Initialize();
            GameManager.GetInstance().VipInfoManager.Initialize();
            GameManager.GetInstance().Friendmanager.Initialize();
            GameManager.GetInstance().ShopManager.Initialize();
            GameManager.GetInstance().BattleManager.Initialize();
            GameManager.GetInstance().ToolExchangeManager.Initialize();
            GameManager.GetInstance().FuBenManager.Initialize();
            GameManager.GetInstance().FellowshipMananger.Initialize();
            GameManager.GetInstance().SoulTalentManager.Initialize();

#region 引导检测打开
            if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)
            {
                // Only fetches the NewPlayerControl; it is not opened here.
                GameManager.GetInstance().UIControlManager.GetControl<NewPlayerControl>();
            }
#endregion
        }
    }
    public override void Dispose()
    {
        base.Dispose();
        // Matches the registration in Init so the handler no longer reaches a disposed control.
        GameManager.GetInstance().TaskManager.UnRegistEvent(TaskEventEnum.TaskListChange, ExistNewTaskHandle);
    }
}

/// <summary>
/// Attached to a draggable object: each NGUI drag moves the balloon forward by the frame time and
/// shifts its local x by |delta.x - delta.y| divided by deltaTime. For example, a delta of (4, 1)
/// at deltaTime 0.02 shifts x by 3 / 0.02 = 150.
/// </summary>
public class MainWindowOnDrag: MonoBehaviour
{
    public GameObject m_airballon;
    void OnDrag(Vector2 delta)
    {
        Debug.LogError("OnDrag~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
        var tempDeltaMagnitude = Mathf.Abs(delta.x - delta.y);
        m_airballon.transform.Translate(Vector3.forward * Time.deltaTime);
        m_airballon.transform.localPosition += new Vector3(tempDeltaMagnitude / Time.deltaTime, 0, 0);
    } 
}
