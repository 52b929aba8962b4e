/*
 * Opens the jewel mine window after fetching its gate info, and sends the mine's three server
 * requests. Each public request method builds a Hashtable of its own parameters and passes it to
 * RequestInfo. RequestInfo adds the cookie, builds the zombie API URL, and queues and starts a
 * single node owned by this control. EventNetMessage matches replies by ID alone and, after the
 * exception check, passes the raw NetRequestNode to the stored callback, leaving the parsing to
 * callers. OpenWindow also hides the talent and gem guide windows when the talent control's flag
 * is set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 类名：JewelMineControl
/// 类型：玉石矿洞控制类
/// 创建时间：2013/6/4
/// </summary>
public class JewelMineControl : ControlBase
{
    private JewelMineWindow jewelMineWindow;
    public JewelMineControl()
        : base()
    {
    }

    public override string GetControlName()
    {
        return typeof(JewelMineControl).ToString();
    }

    protected override void Init()
    {
        base.Init();
        NeedRecieveNetMessage = true;
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        // This fetch uses no full-screen loading. The window opens only after a reply passes the
        // exception check, and it receives the raw node.
        RequestGetGateInfo(false, delegate(object obj)
        {
            jewelMineWindow = GameManager.GetInstance().NGUIManager.OpenWindow<JewelMineWindow>("JewelMineWindow");
            jewelMineWindow.SetJewelMineGateInfor(this, obj as NetRequestNode);
       
            TalentWindowControl talentWinControl = GameManager.GetInstance().UIControlManager.GetControl("TalentWindowControl") as TalentWindowControl;
            // The flag is cleared here, so the two windows are hidden only once. Both are found by
            // object name and must exist whenever the flag is set.
            if (talentWinControl.IsFormTalentWin == true)
            {
                talentWinControl.IsFormTalentWin = false;
                GameObject talentWindow = GameObject.Find("PlantGeniusWindow");
                talentWindow.GetComponent<TalentWindow>().HideWindow(true);

                GameObject gemWindow = GameObject.Find("GetGemGuideWindow");             
                gemWindow.GetComponent<GemGuideWindow>().HideWindow(true);
            }
                      
        });
    }

    /// <summary>
    /// 隐藏主界面
    /// </summary>
    public void HideMainWindow()
    {
        MainWindowControl mainWinCon = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWinCon.CloseWindow();
    }

    /// <summary>
    /// 打开主界面
    /// </summary>
    public void OpenMainWindow()
    {
        MainWindowControl mainWinCon = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWinCon.OpenWindow();
    }

    /// <summary>
    /// 请求获取关卡信息
    /// </summary>
    public void RequestGetGateInfo(bool isFullScreen, System.Action<object> OnGetJewelMineDataScuess)
    {
        Hashtable hashInfo = new Hashtable();
        RequestInfo("GetInfo", NetNodeDefine.JewelMineRequest.JewelMine_GetGateInfo, "JewelMine_GetGateInfo", hashInfo, isFullScreen, OnGetJewelMineDataScuess);
    }

    /// <summary>
    /// 请求挑战关卡
    /// </summary>
    public void RequestBeatZombieInfo(int zombieId, System.Action<object> OnBeatScuess)
    {
        // zombieId is sent as zombie_id, and the request runs without the full-screen cover.
        Hashtable hashInfo = new Hashtable();
        hashInfo.Add("zombie_id", zombieId);
        RequestInfo("Beat", NetNodeDefine.JewelMineRequest.JewelMine_BeatZombie, "JewelMine_BeatZombie", hashInfo, false, OnBeatScuess);
    }

    /// <summary>
    /// 请求增加挑战次数
    /// </summary>
    /// <param name="addTimes">挑战数量</param>
    public void RequestAddBeatCount(int addTimes, System.Action<object> OnBuyBeatCountScuess)
    {
        Hashtable hashInfo = new Hashtable();
        hashInfo.Add("num", addTimes);
        RequestInfo("BuyCount", NetNodeDefine.JewelMineRequest.JewelMine_AddBeatTimes, "JewelMine_AddBeatTimes", hashInfo, false, OnBuyBeatCountScuess);
    }

    /// <summary>
    /// 请求相关接口统一处理
    /// </summary>
    private void RequestInfo(string requestApi, NetNodeDefine.JewelMineRequest nodeId, string nodeDescribe, Hashtable hash, bool isSetFullScreen, System.Action<object> OnRequestScuess)
    {
        // Adds the cookie to the caller's Hashtable, so the same table cannot be passed twice:
        // Hashtable.Add throws on a duplicate key.
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        string netUrl = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/zombie/" + requestApi;
        NetRequestNode netInfo = GameManager.GetInstance().NetWorkManager.CreateNetNode(this, nodeDescribe, (int)nodeId, netUrl, hash);
        netInfo.onLoadRequestFinish = OnRequestScuess;
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(isSetFullScreen);
        // Clearing before adding leaves this node as the only one in the list when it starts.
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(netInfo);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    #region EventNetMessageResponse
    protected override void EventNetMessage(NetRequestNode netNode, net_state state)
    {
        base.EventNetMessage(netNode, state);
        // Matches by ID only. IDs outside the three cases are ignored, and a failed check calls
        // nothing.
        switch ((NetNodeDefine.JewelMineRequest)netNode.ID)
        {
            case NetNodeDefine.JewelMineRequest.JewelMine_GetGateInfo:
                if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
                {
                    if (netNode.onLoadRequestFinish != null)
                    {
                        // Passes the node itself rather than parsed data.
                        netNode.onLoadRequestFinish(netNode);
                    }                  
                }
                break;
            case NetNodeDefine.JewelMineRequest.JewelMine_BeatZombie:
                if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
                {
                    if (netNode.onLoadRequestFinish != null)
                    {
                        netNode.onLoadRequestFinish(netNode);
                    }

               
                }
                break;
            case NetNodeDefine.JewelMineRequest.JewelMine_AddBeatTimes:
                if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
                {
                    if (netNode.onLoadRequestFinish != null)
                    {
                        netNode.onLoadRequestFinish(netNode);
                    }

             
                }
                break;
        }
    }
    #endregion
}
