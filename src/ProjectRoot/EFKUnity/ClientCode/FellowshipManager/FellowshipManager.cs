using System;
using System.Collections;
using UnityEngine;
using LitJson;

/// <summary>
/// 福利(活动)管理器: 充值活动、活动消费、天梯排行奖励、邀请码、礼品码、活动状态的网络请求
/// </summary>
public class FellowshipManager : IDisposable, ManagerInterface
{
    #region 网络请求id
    private const int ActivityInfoRequest = 1120;
    private const int ActivityAwardRequest = 1121;
    private const int ExpenseInfoRequest = 1122;
    private const int ExpenseAwardRequest = 1123;
    private const int RankInfoRequest = 1124;
    private const int RankAwardRequest = 1125;
    private const int InviteInfoRequest = 1126;
    private const int InviteAwardRequest = 1127;
    private const int MyInviteCodeRequest = 1128;
    private const int ActivitiesStateRequest = 1129;
    private const int UseInviteCodeRequest = 1130;
    private const int UseGiftCodeRequest = 1131;
    #endregion

    #region ManagerInterface member
    public void Initialize()
    {
        GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(this.ReceiveNetMessageHandle);
    }

    public void Dispose()
    {
        GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(this.ReceiveNetMessageHandle);
    }
    #endregion

    private FellowshipWindowControl GetFellowshipControl()
    {
        return GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
    }

    /// <summary>
    /// 充值活动标签对应的活动名(同活动状态FellowshipActivitiesState的字段): 1充值送礼 2限时充值 4累计充值
    /// </summary>
    private string GetActivityName(TagBtn tagBtn)
    {
        switch (tagBtn)
        {
            case TagBtn.btn1:
                return "songli";
            case TagBtn.btn2:
                return "xianshileiji";
            case TagBtn.btn4:
                return "leiji";
        }
        return null;
    }

    #region Create Http Request
    private NetRequestNode CreateRequestNode(int id, string interfaceName, Hashtable hash, Action<object> OnRequestFinish)
    {
        string reques = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/guide/" + interfaceName;
        if (hash == null)
        {
            hash = new Hashtable();
        }
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(interfaceName, id, reques, hash);
        node.onLoadRequestFinish = OnRequestFinish;
        return node;
    }

    private void SendRequest(int id, string interfaceName, Hashtable hash, Action<object> OnRequestFinish)
    {
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        CreateRequestNode(id, interfaceName, hash, OnRequestFinish);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    private void SendActivityRequest(TagBtn tagBtn, int isOld, Action<object> OnGetActivityInfo)
    {
        Hashtable hash = new Hashtable();
        hash.Add("act", GetActivityName(tagBtn));
        hash.Add("is_old", isOld);
        SendRequest(ActivityInfoRequest, "ActivityInfo", hash, delegate(object obj)
        {
            GetFellowshipControl().is_old = (obj as FellowShip_RechargeGiftInfo).is_old;
            if (OnGetActivityInfo != null)
            {
                OnGetActivityInfo(obj);
            }
        });
    }

    /// <summary>
    /// 本期充值活动信息
    /// </summary>
    public void SendGetCurrentActivityRequest(TagBtn tagBtn, Action<object> OnGetActivityInfo)
    {
        SendActivityRequest(tagBtn, 0, OnGetActivityInfo);
    }

    /// <summary>
    /// 上期充值活动信息
    /// </summary>
    public void SendGetLastActivityRequest(TagBtn tagBtn, Action<object> OnGetActivityInfo)
    {
        SendActivityRequest(tagBtn, 1, OnGetActivityInfo);
    }

    /// <summary>
    /// 领取充值活动的奖励
    /// </summary>
    /// <param name="is_old">0本期 1上期</param>
    /// <param name="type">奖励档位</param>
    public void SendGetCurrentRewardRequest(TopTagBtn topBtn, TagBtn leftBtn, int is_old, int type)
    {
        Hashtable hash = new Hashtable();
        hash.Add("act", GetActivityName(leftBtn));
        hash.Add("is_old", is_old);
        hash.Add("type", type);
        SendRequest(ActivityAwardRequest, "ActivityAward", hash, delegate(object obj)
        {
            GetFellowshipControl().GetCurrentChargeAward(obj as GetRechargeAward, topBtn, leftBtn);
        });
    }

    /// <summary>
    /// 活动消费信息
    /// </summary>
    public void GetExpenseRewardInfo(Action<object> OnGetExpenseRewardInfo)
    {
        SendRequest(ExpenseInfoRequest, "ExpenseInfo", null, OnGetExpenseRewardInfo);
    }

    /// <summary>
    /// 领取活动消费奖励
    /// </summary>
    public void GetExpenseAward()
    {
        SendRequest(ExpenseAwardRequest, "ExpenseAward", null, delegate(object obj)
        {
            GetFellowshipControl().GetExpenseAward(obj as FellowshipExpenseReward);
        });
    }

    /// <summary>
    /// 天梯排行奖励信息
    /// </summary>
    public void GetArenaRankInfo(Action OnGetArenaRankInfo)
    {
        SendRequest(RankInfoRequest, "RankInfo", null, delegate(object obj)
        {
            if (OnGetArenaRankInfo != null)
            {
                OnGetArenaRankInfo();
            }
            GetFellowshipControl().SetArenaRewardInfo(obj as FellowshipArenaRankInfo);
        });
    }

    /// <summary>
    /// 领取天梯排行奖励
    /// </summary>
    public void GetArenaRandAward()
    {
        SendRequest(RankAwardRequest, "RankAward", null, delegate(object obj)
        {
            GetFellowshipControl().GetArenaAward(obj as FellowshipGetArenaAwardInfo);
        });
    }

    /// <summary>
    /// 好友邀请: 我的邀请码和邀请人数奖励信息
    /// </summary>
    public void GetInviteOtherAwardInfo(Action<object> OnGetInviteOtherAwardInfo)
    {
        SendRequest(InviteInfoRequest, "InviteInfo", null, OnGetInviteOtherAwardInfo);
    }

    /// <summary>
    /// 领取邀请人数的奖励
    /// </summary>
    /// <param name="inviteNum">邀请人数</param>
    public void GetInivteAwardInfo(int inviteNum, Action<object> OnGetInviteAward)
    {
        Hashtable hash = new Hashtable();
        hash.Add("num", inviteNum);
        SendRequest(InviteAwardRequest, "InviteAward", hash, OnGetInviteAward);
    }

    /// <summary>
    /// 我的邀请码
    /// </summary>
    public void GetMyInviteCode()
    {
        SendRequest(MyInviteCodeRequest, "MyInviteCode", null, delegate(object obj)
        {
            GetFellowshipControl().SetMyInviteCode(obj as MyInvitCode);
        });
    }

    /// <summary>
    /// 创建活动状态的请求节点(由调用者发送)
    /// </summary>
    /// <param name="isFrom">0主界面 1福利界面</param>
    public void GetActivitiesState(int isFrom)
    {
        CreateRequestNode(ActivitiesStateRequest, "ActivitiesState", null, delegate(object obj)
        {
            GetFellowshipControl().GetActivityState(obj as FellowshipActivitiesState, isFrom);
        });
    }

    /// <summary>
    /// 使用邀请码
    /// </summary>
    public void SentUseInviteCodeInfo(string inviteCode)
    {
        Hashtable hash = new Hashtable();
        hash.Add("code", inviteCode);
        SendRequest(UseInviteCodeRequest, "UseInviteCode", hash, delegate(object obj)
        {
            GetFellowshipControl().SetInviteCodeInfo(obj as UseInvitCode);
        });
    }

    /// <summary>
    /// 使用礼品码
    /// </summary>
    public void SendUseGiftCodeInfo(string giftCode)
    {
        Hashtable hash = new Hashtable();
        hash.Add("code", giftCode);
        SendRequest(UseGiftCodeRequest, "UseGiftCode", hash, delegate(object obj)
        {
            GetFellowshipControl().SetGiftCodeInfo(obj as FellowshipGetGifCode);
        });
    }
    #endregion

    #region Http ResponseEvents
    private void CommonNetDataHandle<T>(NetRequestNode node)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
        {
            T data = JsonMapper.ToObject<T>(node.FormatResultText);
            if (node.onLoadRequestFinish != null)
            {
                node.onLoadRequestFinish(data);
            }
        }
    }

    void ReceiveNetMessageHandle(NetRequestNode node, net_state state)
    {
        if (node.ID == ActivityInfoRequest && node.description == "ActivityInfo")
        {
            CommonNetDataHandle<FellowShip_RechargeGiftInfo>(node);
        }
        else if (node.ID == ActivityAwardRequest && node.description == "ActivityAward")
        {
            CommonNetDataHandle<GetRechargeAward>(node);
        }
        else if (node.ID == ExpenseInfoRequest && node.description == "ExpenseInfo")
        {
            CommonNetDataHandle<ExpenseRewardData>(node);
        }
        else if (node.ID == ExpenseAwardRequest && node.description == "ExpenseAward")
        {
            CommonNetDataHandle<FellowshipExpenseReward>(node);
        }
        else if (node.ID == RankInfoRequest && node.description == "RankInfo")
        {
            CommonNetDataHandle<FellowshipArenaRankInfo>(node);
        }
        else if (node.ID == RankAwardRequest && node.description == "RankAward")
        {
            CommonNetDataHandle<FellowshipGetArenaAwardInfo>(node);
        }
        else if (node.ID == InviteInfoRequest && node.description == "InviteInfo")
        {
            CommonNetDataHandle<InviteOhterInfo>(node);
        }
        else if (node.ID == InviteAwardRequest && node.description == "InviteAward")
        {
            CommonNetDataHandle<FellowshipInviteAward>(node);
        }
        else if (node.ID == MyInviteCodeRequest && node.description == "MyInviteCode")
        {
            CommonNetDataHandle<MyInvitCode>(node);
        }
        else if (node.ID == ActivitiesStateRequest && node.description == "ActivitiesState")
        {
            CommonNetDataHandle<FellowshipActivitiesState>(node);
        }
        else if (node.ID == UseInviteCodeRequest && node.description == "UseInviteCode")
        {
            CommonNetDataHandle<UseInvitCode>(node);
        }
        else if (node.ID == UseGiftCodeRequest && node.description == "UseGiftCode")
        {
            CommonNetDataHandle<FellowshipGetGifCode>(node);
        }
    }
    #endregion
}
