/*
 * Fetches, buys and exchanges group-buy goods over HTTP and turns the replies into data objects.
 * Each request method builds a URL on the server path and puts the session cookie, plus a type
 * where one is given, into a Hashtable. It then clears the pending node list, turns off
 * full-screen loading, tags a node with a description and an ID, stores the caller's callback on
 * it and starts the list. EventNetMessage later matches the reply by both description and ID,
 * parses the JSON into the matching public field and passes that object to the stored callback.
 * buySpecialGoods and exchangeGoods then act on the parsed status and add the tool to the
 * warehouse on success.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class GroupBuyControl : ControlBase
{
    public GroupBuyInfoData groupBuyInfoData;
    public GroupBuyInfoBuyData groupBuyInfoBuyData;
    public GroupBuyExchangeData groupBuyExchangeData;
    /// <summary>
    /// Only the info request keeps its node in this field; the buy and exchange requests hold their
    /// nodes in locals.
    /// </summary>
    NetRequestNode netRequest;
    /// <summary>
    /// Set when the info reply arrives and the window opens.
    /// </summary>
    GroupBuyWindow groupBuyWin = null;
    public GroupBuyControl()
        :base()
    {
    }

    public override string GetControlName()
    {
        return typeof(GroupBuyControl).ToString();
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        // The window opens only inside this callback, so it never appears before the info reply
        // passes the exception check. The null check below holds because EventNetMessage stores
        // groupBuyInfoData before it calls back.
        GetGrouBuyInfoData(delegate(object obj)
        { 
            MainWindowControl mainWinCon = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
            mainWinCon.CloseWindow();
           
            groupBuyWin = GameManager.GetInstance().NGUIManager.OpenWindow<GroupBuyWindow>("GroupBuyWindow");

            if (groupBuyInfoData != null)
            {
                groupBuyWin.init(obj as GroupBuyInfoData);
            }
        });
    }

    /// <summary>
    /// The callback receives the parsed GroupBuyInfoData, not the node. Clearing the list first
    /// drops any node still queued, so only this request runs.
    /// </summary>
    public void GetGrouBuyInfoData(Action<object> initGroupBuyDataSuc)
    {
        string netUrl = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/guide/GroupbuyInfo";

        Hashtable hashInfo = new Hashtable();

        hashInfo.Add("pvz_ios_cookie",GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        netRequest = GameManager.GetInstance().NetWorkManager.CreateNetNode("getGroupBuyInfoData", (int)NetNodeDefine.GroupBuyRequest.Get_GroupBuyInfoData, netUrl, hashInfo);
        netRequest.onLoadRequestFinish = initGroupBuyDataSuc;

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// type selects which item is bought; the shown caller passes the item's index in sell_info,
    /// such as 0 or 1. The callback receives a parsed GroupBuyInfoBuyData.
    /// </summary>
    public void GetBuyGroupBuyInfoData(int type, Action<object> onFinishReqeustData)
    { 
        string netUrl = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/guide/GroupbuyBuy";

        Hashtable hashInfo = new Hashtable();

        hashInfo.Add("type", type);
        hashInfo.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        NetRequestNode netRequest = GameManager.GetInstance().NetWorkManager.CreateNetNode("getBuyGroupBuyInfoData", (int)NetNodeDefine.GroupBuyRequest.Get_GroupBuyInfoBuyData, netUrl, hashInfo);
        Debug.Log("url:" + netUrl + "?" + "type=" + type);
        netRequest.onLoadRequestFinish = onFinishReqeustData;

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// type here is the goods ID of the tool being exchanged, and the callback receives a parsed
    /// GroupBuyExchangeData.
    /// </summary>
    public void GetExchangeGrouBuyInfoData(int type, Action<object> onFinishRequestExchangeData)
    { 
        string netUrl = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/guide/GroupbuyExc";

        Hashtable hashInfo = new Hashtable();
     
        hashInfo.Add("type", type);
        hashInfo.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        NetRequestNode netRequest = GameManager.GetInstance().NetWorkManager.CreateNetNode("getExchangeGroupBugInfoData", (int)NetNodeDefine.GroupBuyRequest.Get_GroupBuyInfoExchangeData, netUrl, hashInfo);
        netRequest.onLoadRequestFinish = onFinishRequestExchangeData;

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    #region name
    protected override void EventNetMessage(NetRequestNode netNode, net_state state)
    {
        base.EventNetMessage(netNode, state);

        // Both the description and the ID must match. A node whose string and ID disagree falls
        // through every branch, and no callback runs.
        if (netNode.description == "getGroupBuyInfoData" && netNode.ID == (int)NetNodeDefine.GroupBuyRequest.Get_GroupBuyInfoData)
        {
                // If the check fails, nothing is parsed and the callback is not called, so a
                // failed info reply leaves the window closed.
                if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
                {
                    groupBuyInfoData = JsonMapper.ToObject<GroupBuyInfoData>(netNode.netNode.text);
                    if (netNode.onLoadRequestFinish != null)
                    {
                        netNode.onLoadRequestFinish(groupBuyInfoData);

                    }
                } 
        }
        else if (netNode.description == "getBuyGroupBuyInfoData" && netNode.ID == (int)NetNodeDefine.GroupBuyRequest.Get_GroupBuyInfoBuyData)
        {
            // Logs the raw reply text before the exception check, so failed replies are logged as
            // well.
            Debug.LogError("getBuyGroupBuyInfoData nodetext:: " + netNode.netNode.text);
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                
                groupBuyInfoBuyData = JsonMapper.ToObject<GroupBuyInfoBuyData>(netNode.netNode.text);

                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(groupBuyInfoBuyData);
                }          
            }
        }
        else if (netNode.description == "getExchangeGroupBugInfoData" && netNode.ID == (int)NetNodeDefine.GroupBuyRequest.Get_GroupBuyInfoExchangeData)
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {

                groupBuyExchangeData = JsonMapper.ToObject<GroupBuyExchangeData>(netNode.netNode.text);

                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(groupBuyExchangeData);
                }
               
            }
        }        
    }
    #endregion
    #region tool
    /// <summary>
    /// Status 1 adds one unit of goodsID to the warehouse and shows the success banner. Status 0
    /// and -1 show the buy-failed banner. Any other status adds nothing and shows nothing, and a
    /// null argument only logs.
    /// </summary>
    public void buySpecialGoods(GroupBuyInfoBuyData groupbuyBuyData, int goodsID)
    {
      
        if (groupbuyBuyData != null)
        {
            if (groupbuyBuyData.status == 1)
            {
                GameManager.GetInstance().WareHouseManager.AddTool(goodsID, 1);
                addToolSucMsg();
            }

            else if(groupbuyBuyData.status == 0 ||  groupbuyBuyData.status == -1)
            { 
                GameManager.GetInstance().NGUIManager.CreateErrorBanner("@GroupBuying_BuyInfoFail");
            }
        }
        else 
        { 
            Debug.LogError("groupbuyBuyData没有实例化！");
        }
    }

    /// <summary>
    /// Only status 1 adds the tool. Any other status, or a null argument, does nothing and shows no
    /// banner.
    /// </summary>
    public void exchangeGoods(GroupBuyExchangeData exchangeGoodsData, int goodsID)
    { 
        if (exchangeGoodsData != null)
        {
            if (exchangeGoodsData.status == 1)
            {
                GameManager.GetInstance().WareHouseManager.AddTool(goodsID, 1);
                addToolSucMsg();
            }
        }
    }

    /// <summary>
    /// Dispatches a load-finish window message and always returns true, so the success flag in
    /// addToolSucMsg never blocks the banner on its own.
    /// </summary>
    public bool SendMsgToWareHouse()
    {
        Debug.LogError("we were send msg!");
        NGUIMessage ngui = new NGUIMessage();
        ngui.windowMessageType = message_type.LOADINGBOX_LoadFinish;
        ngui.ExtralMessage = "Add goods to warehouse";
        GameManager.GetInstance().WindowEventManager.DispatchMessage(ngui);
       
        return true;
    }

    /// <summary>
    /// WareHouseManager.addToolSuc is read after the message is dispatched, and the localized
    /// success banner appears only when that flag is true.
    /// </summary>
    public void addToolSucMsg()
    { 
        bool success = SendMsgToWareHouse();
        if (success && GameManager.GetInstance().WareHouseManager.addToolSuc)
        {
            string desc = GameManager.GetInstance().LanguageManager.GetLanguageByName("@MysticalStoreTalk16");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(desc);
        }
    }
    #endregion
}
