/*
 * Controls the mystery store. Init loads the local goods config. Three request nodes go to the
 * server through NetWorkManager: ID 1069 fetches the store, 1070 buys an item and 1071 refreshes
 * the stock. EventNetMessage routes each response by node ID, deserialises it with LitJson and
 * passes it to that node's onLoadRequestFinish callback. A successful fetch caches the store data,
 * starts a per-frame countdown on its rtime, and opens the store window if asked to. A refresh is
 * confirmed through an option dialog and its cost is deducted from the local balance.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class MysticalStoreControl : ControlBase
{
    /// <summary>
    /// Last fetched store state; its rtime is counted down by the update event added when the fetch
    /// response arrives.
    /// </summary>
    public MysticalStoreData mysticalStoreData;
    MysticalStoreWindow mystoryStroreWin;
    MysticalStoreBuyGoods mysticalStoreBuyGoods;
    MysteryStoreConfig mysteryStoreConfig;
    MysticalStoreRefreshGoods mysticalStoreRefreshGoods;
    /// <summary>
    /// Set by GetMysticalStoreData and read when the 1069 response arrives, to decide whether the
    /// store window opens then.
    /// </summary>
    bool isOpenWindowNow = false;
    /// <summary>
    /// Set once a fetch request node is created; nothing in this class clears it.
    /// </summary>
    public bool HasRequestStoreData = false;

    /// <summary>
    /// A value of 1 makes OpenMistoryStore close the main window before the store opens.
    /// </summary>
    public int isFromWhereWindow;

    /// <summary>
    /// Accumulates frame time so that rtime drops by one roughly once per second.
    /// </summary>
    float leftTime = 1.0f;//倒计时权值

    /// <summary>
    /// Captured when the refresh dialog opens and deducted from the player's balance after a
    /// successful refresh.
    /// </summary>
    int refresh_cost = 0;

    public MysticalStoreControl()
    {

    }

    static Action pw;

    public override void OpenWindow()
    {
        base.OpenWindow();
        // Opens using the origin stored in isFromWhereWindow, which the caller sets beforehand.
        OpenMistoryStore(isFromWhereWindow);
    }

    protected override void Init()
    {
        base.Init();
        // The config is created and loaded only once per control, even if Init runs again.
        if (mysteryStoreConfig == null)
        {
            mysteryStoreConfig = new MysteryStoreConfig();
            mysteryStoreConfig.LoadConfig();
        }
    }

    /// <summary>
    /// 通过id在神秘商店表中获取信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public MysteryShopConfigData GetMysteryStoreGoodsInfoById(int id)
    { 
        // Returns null before Init has loaded the config or after Dispose has cleared it.
        if (mysteryStoreConfig != null)
        {
            return mysteryStoreConfig.GetMysteryGoodsInfoById(id);
        }
        return null;
    }

    /// <summary>
    /// Only creates node 1069; the caller must clear the node list before this call and begin it
    /// afterwards, as GetMysticalStoreData does.
    /// </summary>
    public NetRequestNode CreateGetMysteryStoreDataRequest(Action<object> onFinishGetStoreData)
    {
        HasRequestStoreData = true;

        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/shop/GetSecret";
        Hashtable param = new Hashtable();
        param.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);

        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("getMyStiaclStore", 1069, url, param);

        node.onLoadRequestFinish = onFinishGetStoreData;

        return node;
    }
    // 获取神秘商店数据
    public void GetMysticalStoreData(bool isOpenWindowNow, Action<object> onFinishGetStoreData)
    {
        Debug.LogError("CheckShowMysteryStore3333333333333333");
        this.isOpenWindowNow = isOpenWindowNow;
		// Clearing the list, creating the node and then beginning the list sends only this
		// request.
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();

        CreateGetMysteryStoreDataRequest(onFinishGetStoreData);

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 购买商店的商品
    /// </summary>
    /// <param name="gid"> 商品ID</param>
    /// <param name="onFinishBuyGoodsSuc"> 购买商品成功时</param>
    public void BuyMysticalStoreGoods(int gid,Action<object> onFinishBuyGoodsSuc)
    {
        // The goods ID goes to the server as gid, and the response returns through node 1070.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/shop/BuySecret";
        Hashtable param = new Hashtable();
        param.Add("gid", gid);
        param.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();

        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);

        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("buyMysticalStore", 1070, url, param);

        node.onLoadRequestFinish = onFinishBuyGoodsSuc;

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 刷新神秘商店商品
    /// </summary>
    /// <param name="onFinishRefreshGoodsSuc"></param>
    public void RefreshMysticalStoreData(Action<object> onFinishRefreshGoodsSuc)
    {
        Debug.LogError("RefreshMysticalStoreData~~~~~~~~~~~~~~");
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/shop/RefeshSecret";
        Hashtable param = new Hashtable();
        param.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();

        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);

        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("refreshMysticalStore", 1071, url, param);

        node.onLoadRequestFinish = onFinishRefreshGoodsSuc;
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    protected override void EventNetMessage(NetRequestNode netNode, net_state state)
    {
        base.EventNetMessage(netNode, state);

        // The IDs match those given to CreateNetNode by the three request methods; any other ID is
        // ignored.
        switch (netNode.ID)
        {
            case 1069://获取神秘商店
                if(GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
                {
                    mysticalStoreData = JsonMapper.ToObject<MysticalStoreData>(netNode.netNode.text);
                    // Each frame subtracts deltaTime from leftTime, and once it reaches 0 it
                    // resets to 1 and decrements rtime. For example, at 60 fps, about 60 frames
                    // turn rtime 120 into 119. Counting stops once rtime reaches 0.
                    UpdateEventParameter updata1 = new UpdateEventParameter(() => {
                        if (mysticalStoreData != null && mysticalStoreData.rtime > 0)
                        {
                            if (leftTime > 0)
                            {
                                leftTime -= Time.deltaTime;
                            }
                            else
                            {
                                leftTime = 1;
                                mysticalStoreData.rtime--;
                            }
                        }

                    }
                    );
                   GameManager.GetInstance().AddUpdateEvent(updata1);

                    // The caller's callback runs before the window is opened, and it may be null
                    // when OpenMistoryStore triggered the fetch.
                    if (netNode.onLoadRequestFinish != null)
                    {
                        netNode.onLoadRequestFinish(mysticalStoreData);
                    }
                    if(isOpenWindowNow == true)
                    {               
                        OpenMistoryStore(isFromWhereWindow);
                    }
                }
                break;
            case 1070://购买商品
                 if(GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
                 {
                     // A failed parse is logged with the raw response text, and the buy callback
                     // is then not invoked.
                     try
                     {
                         mysticalStoreBuyGoods = JsonMapper.ToObject<MysticalStoreBuyGoods>(netNode.netNode.text);
                         if (netNode.onLoadRequestFinish != null)
                         {
                             netNode.onLoadRequestFinish(mysticalStoreBuyGoods);
                         }
                     }
                     catch (Exception e)
                     {
                         Debug.LogError(e.Message+"    mess::"+ netNode.netNode.text);
                     }
                 }
                 break;
            case 1071://刷新神秘商店
                if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
                {
                    Debug.LogError("1071");
                    // Kept so that later window openings and refresh prompts use the refreshed
                    // goods and cost instead of the original fetch.
                    mysticalStoreRefreshGoods = JsonMapper.ToObject<MysticalStoreRefreshGoods>(netNode.netNode.text);
                    if (netNode.onLoadRequestFinish != null)
                    {
                        netNode.onLoadRequestFinish(mysticalStoreRefreshGoods);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Without cached data it triggers a fetch whose response reopens the store. With data but a
    /// null goods list, nothing happens. The parameter shadows the field of the same name.
    /// </summary>
    void OpenMistoryStore(int isFromWhereWindow)
    {
        if (mysticalStoreData != null)
        {
            if (mysticalStoreData.goods != null)
            {
                if(isFromWhereWindow == 1)
                {
                    // Coming from the main window (1) closes it first.
                    MainWindowControl con = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
                    con.CloseWindow();
                }
                mystoryStroreWin = GameManager.GetInstance().NGUIManager.OpenWindow<MysticalStoreWindow>("MysticalStoreWindow");
                if (mysticalStoreData == null)
                {
                    Debug.LogError("mysticalStoreData为空！");
                    return;
                }
                // Refreshed goods take precedence over the original fetch once any refresh has
                // succeeded.
                if (mysticalStoreRefreshGoods != null)
                {
                    mystoryStroreWin.RefreshedInitData(mysticalStoreRefreshGoods);
                }
                else
                {
                    mystoryStroreWin.initData(mysticalStoreData);
                } 
            }
        }
        else
        {
            // The true flag makes the 1069 handler call back into this method once data has
            // arrived.
            GetMysticalStoreData(true,null);
        }
    }

    /// <summary>
    /// 打开刷新商店窗口
    /// </summary>
    public void UpdateMistortStoreWindow()
    {
        // The prompt shows the cost from the latest refresh response if there is one, and
        // otherwise the cost from the original fetch.
        string confirmMsg = null;
        OptionWindow win = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
        if (mysticalStoreRefreshGoods == null)
        {
            confirmMsg = GameManager.GetInstance().LanguageManager.GetLanguageByName("@MysticalStore03", mysticalStoreData.refrsh_cost.ToString());
            refresh_cost = mysticalStoreData.refrsh_cost;
            Debug.LogError("刷新所需金券1：：："+mysticalStoreData.refrsh_cost);
        }
        else
        {
            confirmMsg = GameManager.GetInstance().LanguageManager.GetLanguageByName("@MysticalStore03", mysticalStoreRefreshGoods.refrsh_cost.ToString());
            refresh_cost = mysticalStoreRefreshGoods.refrsh_cost;
            Debug.LogError("刷新所需金券1：：：" + mysticalStoreRefreshGoods.refrsh_cost);
        }
        win.InitOptionWindow(confirmMsg);
        //获取玩家拥有的金券值
        int playerMoney = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count;
        
        win.OnClickOkEvent = () =>
        {
            RefreshMysticalStoreData(obj =>
            { 
                //判断能否刷新
                if (playerMoney < mysticalStoreData.refrsh_cost)
                {
                    GameManager.GetInstance().AudioManager.AddSound("button_low");
                    var text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window074");
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(text);
                }
                else
                {
                    GameManager.GetInstance().AudioManager.AddSound("button_normal");
                    // The window is located by GameObject name, not through the mystoryStroreWin
                    // field.
                    mystoryStroreWin = GameObject.Find("MysticalStoreWindow").GetComponent<MysticalStoreWindow>();
                    if (mystoryStroreWin != null)
                    {
                        mystoryStroreWin.RefreshData(obj as MysticalStoreRefreshGoods);
                        Debug.LogError("刷新所需金券2mysticalStoreData：：：" + refresh_cost);
                        // 花费金券数减少
                        GameManager.GetInstance().PlayerManager.playerInfo.RMB_count = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count - refresh_cost;
                        mystoryStroreWin.initWelath();
                    }
                    else
                    {
                        Debug.LogError("mystoryStroreWin没有被找到!");
                    }
                }
            }
           );
        };

        win.OnClickCancelEvent = () =>
        {   
            return;
        };
    }

    public override void Dispose()
    {
        base.Dispose();
        // Init must have run before Dispose, because the config is disposed here without a null
        // check.
        mysticalStoreData = null;
        mysteryStoreConfig.Dispose();
        mysteryStoreConfig = null;
    }
    public override string GetControlName()
    {
        return this.GetType().ToString();
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        if (mystoryStroreWin != null)
        {
            mystoryStroreWin.HideWindow(true);
        }
    }
}
