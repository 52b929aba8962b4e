using System.Collections;
using UnityEngine;
using LitJson;

/// <summary>
/// 幸运转盘逻辑控制类: 请求转盘信息(打开转盘窗口或刷新主界面的免费提示),请求抽奖
/// </summary>
public class WheelWindowControl : ControlBase
{
    /// <summary>
    /// 取得转盘信息后的处理: 1 打开转盘窗口, 2 只刷新主界面的免费抽奖提示
    /// </summary>
    public int stateOpen;

    /// <summary>
    /// 转盘信息
    /// </summary>
    public WheelDataClass.DialInfoInfo dialInfo;

    private WheelWindow wheelWindow;

    public override string GetControlName()
    {
        return typeof(WheelWindowControl).ToString();
    }

    /// <summary>
    /// 请求转盘信息,返回后打开转盘窗口(stateOpen为1时)
    /// </summary>
    public override void OpenWindow()
    {
        base.OpenWindow();
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        CreateRequestGetLotteryInfo();
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 创建请求转盘信息的网络节点(由调用者统一发送)
    /// </summary>
    public void CreateRequestGetLotteryInfo()
    {
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/guide/DialInfo";
        Hashtable hash = new Hashtable();
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        GameManager.GetInstance().NetWorkManager.CreateNetNode(this, "Wheel_GetDialInfo", 1060, url, hash);
    }

    /// <summary>
    /// 请求抽奖
    /// </summary>
    /// <param name="type">1 免费抽一次, 2 抽一次, 3 抽十次</param>
    public void RequestGetLotteryToolInfo(int type)
    {
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/guide/DialLottery";
        Hashtable hash = new Hashtable();
        hash.Add("type", type);
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.CreateNetNode(this, "Wheel_DialLottery", 1061, url, hash);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 刷新主界面上的免费抽奖提示
    /// </summary>
    private void RefreshMainWindowFreeState()
    {
        MainWindowControl mainWinControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        if (mainWinControl.mainwin != null)
        {
            mainWinControl.mainwin.GetHasFree(dialInfo);
        }
    }

    protected override void EventNetMessage(NetRequestNode netNode, net_state state)
    {
        base.EventNetMessage(netNode, state);
        if (netNode.ID == 1060 && netNode.description == "Wheel_GetDialInfo")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                dialInfo = JsonMapper.ToObject<WheelDataClass.DialInfoInfo>(netNode.FormatResultText);
                if (stateOpen == 1)
                {
                    wheelWindow = GameManager.GetInstance().NGUIManager.OpenWindow<WheelWindow>("WheelWindow");
                    if (wheelWindow != null)
                    {
                        wheelWindow.InitWheelWindow(dialInfo);
                    }
                }
                RefreshMainWindowFreeState();
            }
        }
        else if (netNode.ID == 1061 && netNode.description == "Wheel_DialLottery")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                WheelDataClass.DialLotteryInfo lotteryInfo = JsonMapper.ToObject<WheelDataClass.DialLotteryInfo>(netNode.FormatResultText);
                GameManager.GetInstance().PlayerManager.playerInfo.RMB_count = lotteryInfo.balance;
                if (lotteryInfo.tools != null)
                {
                    foreach (RewardToolInfo tool in lotteryInfo.tools)
                    {
                        GameManager.GetInstance().WareHouseManager.AddTool(tool.id, tool.amount);
                    }
                }
                if (dialInfo != null)
                {
                    dialInfo.has_free = lotteryInfo.has_free;
                    RefreshMainWindowFreeState();
                }
                if (wheelWindow != null)
                {
                    wheelWindow.GetdialLotteryInfoDate(lotteryInfo);
                }
            }
            else if (wheelWindow != null)
            {
                wheelWindow.DefaultButtonStatus();
            }
        }
    }
}
