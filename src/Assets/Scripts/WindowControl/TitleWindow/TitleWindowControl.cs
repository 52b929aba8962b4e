/*
 * Owns the title bar and opens the windows its buttons request. OpenWindow shows it in Hunting
 * mode with the current hunt count and then lets CaveCtrl add its own title info.
 * OpenTitleWindowInCondition lets other screens choose the mode, counter and add-count action.
 * Each helper opens a named NGUI window and initialises it only when the open succeeded.
 */
using UnityEngine;
using System;

public class TitleWindowControl : ControlBase
{
    public TitleWindow titlewin;
    protected override void Init()
    {
        base.Init();
    }

    public override string GetControlName()
    {
        return typeof(TitleWindowControl).ToString();
    }

    /// <summary>
    /// Hides the window held in titlewin, so one of the two open methods must have run before this.
    /// </summary>
    public override void CloseWindow()
    {
        base.CloseWindow();
        titlewin.HideWindow(true);
    }

    public void ChallengeBookWindow()
    {
        UseVipOrChallengeBookWindow chanllengeWin = GameManager.GetInstance().NGUIManager.OpenWindow<UseVipOrChallengeBookWindow>("UseVipOrChallengeBookWindow");
        if (chanllengeWin != null)
        {
            chanllengeWin.InitWindow(UseToolType.UseChallengeBook);
        }
    }
    public void ChargeMoneyWindow()
    {
        RechargeWindow chargingWin = GameManager.GetInstance().NGUIManager.OpenWindow<RechargeWindow>("RechargeWindow");
        if (chargingWin != null)
        {
            chargingWin.InitRechargeInfor();
        }
    }
    public void PlayerNotVipInforWindow()
    {
        PlayerVipInforWindow vipInforWin = GameManager.GetInstance().NGUIManager.OpenWindow<PlayerVipInforWindow>("PlayerVipInforWindow");
        if (vipInforWin != null)
        {
            vipInforWin.InitNotVipInfor();
        }
    }
    public void PlayerVipInforWindow()
    {
        PlayerVipInforWindow vipInforWin = GameManager.GetInstance().NGUIManager.OpenWindow<PlayerVipInforWindow>("PlayerVipInforWindow");
        if (vipInforWin != null)
        {
            vipInforWin.InitVipInfor();
        }
    }

    public void ShowPlayerInfoWindow()
    {
        var playerInfoWin = GameManager.GetInstance().NGUIManager.OpenWindow<PlayerInfoWindow>("PlayerInfoWindow");
        if (playerInfoWin != null)
            playerInfoWin.InitPlayerInfo();
    }

    protected override void EventNetMessage(NetRequestNode netNode, net_state state)
    {
        base.EventNetMessage(netNode, state);
    }

    /// <summary>
    /// Always uses Hunting mode with no add-count action. CaveCtrl is looked up by name and its
    /// hook runs after the title is filled, so it can override what InitTitleWindow drew.
    /// </summary>
    public override void OpenWindow()
    {
        base.OpenWindow();
        titlewin = GameManager.GetInstance().NGUIManager.OpenWindow<TitleWindow>("titleWindow");
        CaveCtrl CavemWindow = GameManager.GetInstance().UIControlManager.GetControl("CaveCtrl") as CaveCtrl;
        if (titlewin != null)
        {
            titlewin.InitTitleWindow(this, ChallengeTimesType.HuntingGrounds, GameManager.GetInstance().PlayerManager.playerInfo.hunt_count, null);
        }
        if (CavemWindow.OnSetCavefriendTitleInfo != null)
        {
            CavemWindow.OnSetCavefriendTitleInfo();
        }
    }

    /// <summary>
    /// Returns the initialised window, or null when NGUIManager could not open it. The window keeps
    /// this controller for its button callbacks.
    /// </summary>
    public TitleWindow OpenTitleWindowInCondition(ChallengeTimesType challengeTimeType, int challengeTimesValue, Action onAddChallengeTimesAction)
    {
        titlewin = GameManager.GetInstance().NGUIManager.OpenWindow<TitleWindow>("titleWindow");
        if (titlewin != null)
        {
            titlewin.InitTitleWindow(this, challengeTimeType, challengeTimesValue, onAddChallengeTimesAction);
            return titlewin;
        }
        return null;
    }
    private void CloseMainWindow()
    {
         MainWindowControl ctrl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
         ctrl.CloseWindow();
    }

    /// <summary>
    /// Opens the main window through its controller. CloseMainWindow does the same lookup to close
    /// it.
    /// </summary>
    public void OpenMainWindow()
    {
        MainWindowControl ctrl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        ctrl.OpenWindow();

    }
}
