using System;
using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// 跨服战: 打开报名/预赛/决赛界面, 以及预赛的匹配、报名布阵、战报和挑战请求
/// </summary>
public class CrossServerControl : ControlBase
{
    /// <summary>
    /// serbattle/Index 返回的stage: 1报名 2预赛 3决赛
    /// </summary>
    private const int StageSignUp = 1;
    private const int StagePreliminary = 2;
    private const int StageFinal = 3;

    private CrossServerSignUpWindow signUpWindow;
    private CrossServerPreliminaryWindow preliminaryWindow;
    private CrossServerReadyAttack readyAttackWindow;
    private CrossServerFinalWindow finalWindow;

    /// <summary>
    /// 从跨服战打开的VIP窗口关闭后的返回方式
    /// </summary>
    private int closeVIPWinWay;

    #region override function
    public override string GetControlName()
    {
        return GetType().ToString();
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        RequestOpenCrossServer(null);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        if (readyAttackWindow != null)
        {
            readyAttackWindow.HideWindow(true);
        }
        if (preliminaryWindow != null)
        {
            preliminaryWindow.HideWindow(true);
        }
        if (finalWindow != null)
        {
            finalWindow.HideWindow(true);
        }
        if (signUpWindow != null)
        {
            signUpWindow.HideWindow(true);
        }
        OpenMainWindow();
    }
    #endregion

    private void CloseMainWindow()
    {
        MainWindowControl mainWindowControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWindowControl.CloseWindow();
    }

    private void OpenMainWindow()
    {
        MainWindowControl mainWindowControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWindowControl.OpenWindow();
    }

    public void SetClooseVIPWinWay(int way)
    {
        closeVIPWinWay = way;
    }

    #region open windows
    /// <summary>
    /// 请求跨服战当前阶段的数据,打开对应的界面
    /// </summary>
    public void RequestOpenCrossServer(Action OnOpenWindowCompleteEvent)
    {
        RequestCrossServerData(1031, "CrossServer_Open", "Index", null, delegate(object obj)
        {
            if (obj is CrossServerRuleDescription)
            {
                signUpWindow = GameManager.GetInstance().NGUIManager.OpenWindow<CrossServerSignUpWindow>("CrossServerSignUpWindow");
                signUpWindow.InitSignUpWindow(obj as CrossServerRuleDescription, this);
            }
            else if (obj is CrossServerPreliminaryData)
            {
                preliminaryWindow = GameManager.GetInstance().NGUIManager.OpenWindow<CrossServerPreliminaryWindow>("CrossServerPreliminaryWindow");
                preliminaryWindow.InitPreliminaryWindow(obj as CrossServerPreliminaryData, this);
            }
            else if (obj is CrossServerFinalData)
            {
                CloseMainWindow();
                finalWindow = GameManager.GetInstance().NGUIManager.OpenWindow<CrossServerFinalWindow>("CrossServerFinalWindow");
                finalWindow.InitFinalWindow(obj as CrossServerFinalData, this);
            }
            if (OnOpenWindowCompleteEvent != null)
            {
                OnOpenWindowCompleteEvent();
            }
        }, null);
    }

    public void OpenCrossServerReadyBattleWindow(CrossServerOpponent opponent, CrossServerPreliminaryData preliminaryData)
    {
        readyAttackWindow = GameManager.GetInstance().NGUIManager.OpenWindow<CrossServerReadyAttack>("CrossServerReadyAttack");
        readyAttackWindow.InitCrossServerReadyBattle(opponent, preliminaryData);
    }

    public void OpenMyBattleMessageLogWindow(MyCrossServerBattleMessage messageLog)
    {
        CrossServerMessageWindow messageWindow = GameManager.GetInstance().NGUIManager.OpenWindow<CrossServerMessageWindow>("CrossServerMessageWindow");
        messageWindow.InitMessageLogWindow(messageLog);
    }

    public void OpenCrossServerRuleWindow(CrossServerRuleWindow.CrossServerRuleType ruleType)
    {
        CrossServerRuleWindow ruleWindow = GameManager.GetInstance().NGUIManager.OpenWindow<CrossServerRuleWindow>("CrossServerRuleWindow");
        ruleWindow.InitRuleWindow(ruleType);
    }
    #endregion

    #region request pvz function
    private void RequestCrossServerData(int id, string des, string interfaceName, Hashtable hash, Action<object> OnRequestScuess, Action<object> OnRequestFail)
    {
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        string dataPath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/serbattle/" + interfaceName;
        if (hash == null)
        {
            hash = new Hashtable();
        }
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode newNode = GameManager.GetInstance().NetWorkManager.CreateNetNode(des, id, dataPath, hash);
        newNode.onLoadRequestFinish = OnRequestScuess;
        newNode.onLoadRequestError = OnRequestFail;
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 预赛匹配对手
    /// </summary>
    public void RequestGetOpponent(Action<object> OnGetOpponentScuess, Action<object> OnGetOpponentFail)
    {
        RequestCrossServerData(1032, "CrossServer_GetOpponent", "Match", null, OnGetOpponentScuess, OnGetOpponentFail);
    }

    /// <summary>
    /// 报名/调整跨服战布阵
    /// </summary>
    /// <param name="orgIds">生物id, 以逗号分隔</param>
    public void RequestCrossServerSignUp(string orgIds, Action<object> OnSignUpScuess, Action<object> OnSignUpFail)
    {
        Hashtable hash = new Hashtable();
        hash.Add("organism_ids", orgIds);
        RequestCrossServerData(1033, "CrossServer_SignUp", "SignUp", hash, OnSignUpScuess, OnSignUpFail);
    }

    /// <summary>
    /// 我的跨服对战记录
    /// </summary>
    public void RequestMyCrossServerBattleMessageLogs(Action<object> OnGetMessageScuess, Action<object> OnGetMessageFail)
    {
        RequestCrossServerData(1034, "CrossServer_MessageLogs", "Message", null, OnGetMessageScuess, OnGetMessageFail);
    }

    /// <summary>
    /// 挑战预赛匹配到的对手
    /// </summary>
    public void RequestChallengeCrossServer(CrossServerbattlePlayer opponent)
    {
        string dataPath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/serbattle/Challenge";
        Hashtable hash = new Hashtable();
        hash.Add("new_id", opponent.new_id);
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        GameManager.GetInstance().BattleManager.StartBattleDirect(BattleType.SpanServerPreliminary, dataPath, hash);
        SetBattleOpponent(opponent);
        GameManager.GetInstance().BattleManager.OnStartBattleEvent = delegate(object obj)
        {
            if (readyAttackWindow != null)
            {
                readyAttackWindow.HideWindow(true);
            }
            if (preliminaryWindow != null)
            {
                preliminaryWindow.HideWindow(true);
            }
        };
        GameManager.GetInstance().BattleManager.OnQuitBattleEvent = delegate(object obj)
        {
            RequestOpenCrossServer(GameManager.GetInstance().BattleManager.BattleClearEventHandle);
        };
    }

    private void SetBattleOpponent(CrossServerbattlePlayer opponent)
    {
        string faceId = opponent.fid;
        if (faceId.Contains("http"))
        {
            faceId = faceId.Substring(faceId.LastIndexOf("/") + 1).Replace(".jpg", string.Empty);
        }
        GameManager.GetInstance().BattleManager.BattleOpponentInfo = new PlayerDataClass.PlayerInfo();
        GameManager.GetInstance().BattleManager.BattleOpponentInfo.head_id = UnityUtilty.ConvertData<int>(faceId);
        GameManager.GetInstance().BattleManager.BattleOpponentInfo.name = opponent.nickname;
        GameManager.GetInstance().BattleManager.BattleOpponentInfo.VIP_endtime = opponent.vip_etime;
        GameManager.GetInstance().BattleManager.BattleOpponentInfo.VIP_level = opponent.vip_grade;
        GameManager.GetInstance().BattleManager.BattleOpponentInfo.level = opponent.grade;
    }
    #endregion

    #region net messages
    /// <summary>
    /// 按stage解析跨服战当前阶段的数据
    /// </summary>
    private void OpenCrossServerDataHandle(NetRequestNode netNode)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
        {
            object data = null;
            switch ((int)netNode.JsonData["stage"].Number)
            {
                case StageSignUp:
                    data = JsonMapper.ToObject<CrossServerRuleDescription>(netNode.FormatResultText);
                    break;
                case StagePreliminary:
                    data = JsonMapper.ToObject<CrossServerPreliminaryData>(netNode.FormatResultText);
                    break;
                case StageFinal:
                    data = JsonMapper.ToObject<CrossServerFinalData>(netNode.FormatResultText);
                    break;
            }
            if (netNode.onLoadRequestFinish != null)
            {
                netNode.onLoadRequestFinish(data);
            }
        }
        else
        {
            if (netNode.onLoadRequestError != null)
            {
                netNode.onLoadRequestError(null);
            }
        }
    }

    private void CommonNetDataHandle<T>(NetRequestNode netNode)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
        {
            T data = JsonMapper.ToObject<T>(netNode.FormatResultText);
            if (netNode.onLoadRequestFinish != null)
            {
                netNode.onLoadRequestFinish(data);
            }
        }
        else
        {
            if (netNode.onLoadRequestError != null)
            {
                netNode.onLoadRequestError(null);
            }
        }
    }

    protected override void EventNetMessage(NetRequestNode netNode, net_state state)
    {
        base.EventNetMessage(netNode, state);
        if (netNode.ID == 1031 && netNode.description == "CrossServer_Open")
        {
            OpenCrossServerDataHandle(netNode);
        }
        else if (netNode.ID == 1032 && netNode.description == "CrossServer_GetOpponent")
        {
            CommonNetDataHandle<CrossServerOpponent>(netNode);
        }
        else if (netNode.ID == 1033 && netNode.description == "CrossServer_SignUp")
        {
            CommonNetDataHandle<NetExcepitonData>(netNode);
        }
        else if (netNode.ID == 1034 && netNode.description == "CrossServer_MessageLogs")
        {
            CommonNetDataHandle<MyCrossServerBattleMessage>(netNode);
        }
    }
    #endregion
}
