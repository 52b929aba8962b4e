/*
 * Keeps the player's shop stock on the client: ShopManager fetches goods lists from the server,
 * caches them grouped by ShopBuyType, and sends purchase and gem-exchange requests. Each request
 * is a net node whose type and description are matched by ReceiveNetMessageHandle, which
 * Initialize registers; it checks the response and then calls the node's onLoadRequestFinish or
 * onLoadRequestError. Shop-list responses reach PraseShopData, which passes the "GoodsInfo" string
 * to InitAllShopGoodsInfo, and that method resolves each id through MerchandiseConfig. Initialize
 * must therefore run before any request or lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * 用户可以购买的商品(拥有的商品)
 */
public class MyShopGoodsData
{
    public MerchandisesInfo MyMerchandisesInfo; //商品基本信息
    /// <summary>
    /// Remaining quantity; UpdateGoodInfo subtracts purchases from it locally.
    /// </summary>
    public int count; //商品数量
    public bool IsNew; //是否为新商品
}

/// <summary>
/// Filled by LitJson from the purchase response text in ReceiveNetMessageHandle, so its public
/// field names must match the JSON keys.
/// </summary>
public class ShopBuyGoodsResultNetData : NetExcepitonData 
{
    public List<ShopOrgainismBaseInfo> orgList;

    public ShopBuyGoodsException exception;

}

public class ShopOrgainismBaseInfo
{
    public int OrgId;
    public string Hp; //原生命上限
    public string HpMax; //改造生命上限
    public string Speed; //速度
    public string Attack; //攻击
    public string Miss; //回避
    public string Precision; //精准    
    public int Pullulation; //繁育次数    
}

/// <summary>
/// 购买商品异常信息处理
/// </summary>
public class ShopBuyGoodsException
{
    public string message; //提示信息
    public int successCount; //允许购买的数量
    public int costCount; //需要消耗的数量
}


/**
 * 商店管理器,用于管理商店基本逻辑,管理商店商品
 */
public class ShopManager : IDisposable, ManagerInterface
{
    /// <summary>
    /// Created by LoadMerchandiseConfig; GetMerchandiseInfoById dereferences it, so parsing goods
    /// before Initialize fails.
    /// </summary>
    private MerchandiseConfig merchandiseConfig; //商店配置文件
    /// <summary>
    /// One shared slot: InitShopInfoData stores its callback here, and PraseShopData fires whatever
    /// is stored after every parse. GetExploitShopData empties it so that its own parse does not
    /// replay the last init callback.
    /// </summary>
    private Action OnInitShopDataScuess;
    /// <summary>
    /// 我的商店商品列表，用于记录用户可以或已经购买的各种类型的商品
    /// </summary>
    private Dictionary<ShopBuyType, List<MyShopGoodsData>> myShopGoodsDataList;


    public ShopManager()
    {
    
    }

    /// <summary>
    /// When Exploit goods are cached, the callback runs at once and synchronously; otherwise it
    /// runs after the response is parsed. Because PraseShopData catches its own exceptions, the
    /// callback also runs after a failed parse.
    /// </summary>
    public void GetExploitShopData(Action onGetDataCompleteEvent)
    {
        if (myShopGoodsDataList == null
            || !myShopGoodsDataList.ContainsKey(ShopBuyType.Exploit))
        {
                OnInitShopDataScuess = null;//功勋商品的返回不再打开商城
                // This lambda becomes the node's onLoadRequestFinish; ReceiveNetMessageHandle
                // passes the node itself, which PraseShopData casts back to NetRequestNode.
                RequestGetMerchandisesByType(ShopBuyType.Exploit, (obj) =>
                {
                    PraseShopData(obj);
                    if (onGetDataCompleteEvent != null)
                    {
                        onGetDataCompleteEvent();
                    }
                });
        }
        else
        {
            Debug.LogError("there has exploit...........");
            if (onGetDataCompleteEvent != null)
            {
                onGetDataCompleteEvent();
            }
        }
    }


    /// <summary>
    /// 初始化用户商店的所有商品信息
    /// </summary>
    /// <param name="shopGoodsData"></param>
    private void InitAllShopGoodsInfo(string shopGoodsData)
    {
        // Null or empty data leaves the cache as it was, possibly still null.
        if (!string.IsNullOrEmpty(shopGoodsData))
        {
            if (myShopGoodsDataList == null)
            {
                myShopGoodsDataList = new Dictionary<ShopBuyType, List<MyShopGoodsData>>();
            }

            // Records are ';'-separated "merchandiseId,count,newFlag" triples. The loop stops one
            // short of the array end, so the final segment is skipped: "12,5,1;30,0,0;" splits
            // into three parts, the last one empty, and two entries are read.
            String[] sArray = shopGoodsData.Split(new char[] { ';' }); //将数据以;拆分
            for (int i = 0; i < sArray.Length - 1; i++)
            {
                String[] infoArray = sArray[i].Split(new char[] { ',' }); //再以，拆分
                // Records whose id resolves to null here are skipped.
                MerchandisesInfo tMerchandisesInfo = GetMerchandiseInfoById(UnityUtilty.ConvertData<int>(infoArray[0]));
                if (tMerchandisesInfo != null)
                {
                    MyShopGoodsData tMyShopGoodsData = new MyShopGoodsData();
                    tMyShopGoodsData.count = UnityUtilty.ConvertData<int>(infoArray[1]);
                    // Only a flag of exactly 1 marks the entry as new.
                    tMyShopGoodsData.IsNew = (UnityUtilty.ConvertData<int>(infoArray[2]) == 1) ? true : false;
                    tMyShopGoodsData.MyMerchandisesInfo = tMerchandisesInfo;

                    // Entries are grouped by the configured BuyType. Nothing clears a list first,
                    // so a later response for the same buy type appends to the entries already
                    // there.
                    if (!myShopGoodsDataList.ContainsKey((ShopBuyType)tMerchandisesInfo.BuyType))
                    {
                        List<MyShopGoodsData> tmpList = new List<MyShopGoodsData>();
                        myShopGoodsDataList.Add((ShopBuyType)tMerchandisesInfo.BuyType, tmpList);
                    }
                    myShopGoodsDataList[(ShopBuyType)tMerchandisesInfo.BuyType].Add(tMyShopGoodsData);

                }
            }
        }
    }

    /// <summary>
    /// 根据要购买的商品类型和商品类型获取对应的商品
    /// </summary>
    /// <param name="goodsType"></param>
    /// <returns></returns>
    public List<MyShopGoodsData> GetMerchandiseInfoByGoodsType(ShopBuyType buyType, ShopGoodsType goodsType)
    {
        // Builds a new list filtered on MerchandisesInfo.Type. A cached buy type with no goods of
        // that type therefore yields an empty list. A null cache or a missing buy type yields
        // null, after logging which of the two cases happened.
        if (myShopGoodsDataList != null)
        {
            if (myShopGoodsDataList.ContainsKey(buyType))
            {
                List<MyShopGoodsData> tMyShopGoodsList = new List<MyShopGoodsData>();
                foreach (var shopGoodItemInfo in myShopGoodsDataList[buyType])
                {
                    if (shopGoodItemInfo.MyMerchandisesInfo.Type == (int)goodsType)
                    {
                        tMyShopGoodsList.Add(shopGoodItemInfo);
                    }
                }
                return tMyShopGoodsList;
            }
        }
        if (myShopGoodsDataList==null)
        {
            Debug.LogError("myShopGoodsDataList is null");
        }
        else if (!myShopGoodsDataList.ContainsKey(buyType)) {
            Debug.LogError("not have myShopGoodsDataList.ContainsKey(buyType)"+buyType.ToString());
        }
        return null;
    }

    public void RequestGetMerchandisesByType(ShopBuyType shopByType,Action<object> onGetShopDataScuess){
        // Every buy type is sent under the description "GetShopExploitData" with the exploit node
        // type, so ReceiveNetMessageHandle handles all of these responses in its exploit branch.
        // The type itself travels as the enum's integer value.
        String you_orgInfofindexfullpath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/shop/GetMerchandises";

        Hashtable hs = new Hashtable();
        hs.Add("type", (int)shopByType);
        hs.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);

        var netNode = GameManager.GetInstance().NetWorkManager.CreateNetNode(
                                                          "GetShopExploitData",
                                                          NetNodeType.pvz_get_shop_exploit_data,
                                                          you_orgInfofindexfullpath,
                                                       hs);

        // Set before BeginNetNodeList, so the callback is in place when the response is handled.
        netNode.onLoadRequestFinish = onGetShopDataScuess;
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 根据要购买的商品类型和商品类型获取对应的商品
    /// </summary>
    /// <param name="goodsType"></param>
    /// <returns></returns>
    public List<MyShopGoodsData> GetMerchandiseInfoByBuyType(ShopBuyType buyType)
    {

        // Returns the cached list itself, not a copy, so changes made by the caller alter the
        // cache; null when the cache or the key is missing.
        if (myShopGoodsDataList != null && !myShopGoodsDataList.ContainsKey(buyType))
        {
            Debug.LogError("myShopGoodsDataList no ContainsKey " + buyType);
        }

        if (myShopGoodsDataList != null)
        {
            if (myShopGoodsDataList.ContainsKey(buyType))
            {
                return myShopGoodsDataList[buyType];
            }
        }

        return null;
    }

    /**
     * 初始化商店配置文件
     */
    public void Initialize()
    {

        // Loads the config first so ids in later responses can be resolved, then registers the
        // response handler that every request in this class depends on.
        LoadMerchandiseConfig();
        GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(ReceiveNetMessageHandle);

    }

    /// <summary>
    /// 加载商城配置文件
    /// </summary>
    public void LoadMerchandiseConfig()
    {
        // An existing config object is reused and reloaded rather than replaced.
        if (merchandiseConfig == null)
        {
            merchandiseConfig = new MerchandiseConfig();
        }

        this.merchandiseConfig.LoadConfig();
    }

    /// <summary>
    /// Empties every cached list and drops the dictionary, so a later InitShopInfoData or
    /// GetExploitShopData call requests the data again.
    /// </summary>
    public void Dispose()
    {
        if (merchandiseConfig != null)
        {
            this.merchandiseConfig.Dispose();
        }
        if (myShopGoodsDataList != null)
        {
            foreach (var tmpKey in myShopGoodsDataList.Keys)
            {
                if (myShopGoodsDataList[tmpKey] != null)
                {
                    myShopGoodsDataList[tmpKey].Clear();
                }
            }
            myShopGoodsDataList.Clear();
        }
        myShopGoodsDataList = null;
    }

    /// <summary>
    /// A response without "GoodsInfo" still fires OnInitShopDataScuess. An exception during the
    /// parse is logged with the response text and skips that callback.
    /// </summary>
    private void PraseShopData(object netRquest)
    {
        try
        {
            NetRequestNode netNode = netRquest as NetRequestNode;
            if (netNode.JsonData.ContainsKey("GoodsInfo"))
            {
                InitAllShopGoodsInfo(netNode.JsonData["GoodsInfo"].Str);
            }

            if (OnInitShopDataScuess != null)
            {
                OnInitShopDataScuess();
            }

        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "   netNode text::" + (netRquest as NetRequestNode).FormatResultText);
        }
    }

    /// <summary>
    /// Subtracts from the first entry with a matching id, without comparing against the current
    /// count: a count of 5 and a purchase of 2 leaves 3. An unknown id under an existing buy type
    /// changes nothing and logs nothing; the error is logged only when the cache or the buy type is
    /// missing.
    /// </summary>
    public void UpdateGoodInfo(int goodsId, ShopBuyType buyType, int buyGoodsCount)
    {
        if(myShopGoodsDataList!=null && myShopGoodsDataList.ContainsKey(buyType))
        {
            foreach(var tData in myShopGoodsDataList[buyType])
            {
                if(goodsId==tData.MyMerchandisesInfo.Id)
                {
                    tData.count -= buyGoodsCount;
                    break;
                }
            }
        }
        else
        {
            Debug.LogError("在当前商店中没有商品id为" + goodsId + "的商品");
        }
    }

    /// <summary>
    /// 根据Id获取商品信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public MerchandisesInfo GetMerchandiseInfoById(int id)
    {
        return merchandiseConfig.GetMerchandisesInfoById(id);
    }

    public void InitShopInfoData(Action InitShopDataScuessEvent)
    {
        // The Hot buy type serves as the marker that the full shop was loaded; if it is cached,
        // the callback runs immediately without a request.
        if (myShopGoodsDataList == null || !myShopGoodsDataList.ContainsKey(ShopBuyType.Hot))
        {
            OnInitShopDataScuess = InitShopDataScuessEvent;
            String you_orgInfofindexfullpath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/shop/init";
            Hashtable hs = new Hashtable();
            hs.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
            // Logs the URL with the player id appended as test_uid for inspection; that parameter
            // is not part of the request itself.
            Debug.LogError(you_orgInfofindexfullpath + "?&test_uid="+GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
            GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
            GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);

            var netNode=GameManager.GetInstance().NetWorkManager.CreateNetNode(
                                           "GetShopData",
                                           NetNodeType.pvz_get_shop_data
                                           ,
                                           you_orgInfofindexfullpath,
                                        hs);

            netNode.onLoadRequestFinish = PraseShopData;
            GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
        }
        else
        {
            if (InitShopDataScuessEvent != null)
            {
                InitShopDataScuessEvent();
            }
        }

    }
    /// <summary>
    /// 购买指定商品
    /// </summary>
    /// <param name="id">商品Id</param>
    /// <param name="amount">数量</param>
    public void BuyGoodsById(int id, int amount, Action<object> onFinishBuyToolFailEvent, Action<object> onFinishBuyToolScuess)
    {
        // On success the callback receives a ShopBuyGoodsResultNetData, and on a failed response
        // the error callback receives null. Cached counts are not touched here; UpdateGoodInfo
        // adjusts them.
        string you_fBuyItemfindexfullpath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/shop/BuyGoods";

        Hashtable hs = new Hashtable();
        hs.Add("id", id);
        hs.Add("num", amount);
        hs.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
       
        var netNode = GameManager.GetInstance().NetWorkManager.CreateNetNode(
                                                            "Shop_BuyTool",
                                                            NetNodeType.pvz_shop_buy_tool,
                                                            you_fBuyItemfindexfullpath,
                                                         hs);

        netNode.onLoadRequestError = onFinishBuyToolFailEvent;
        netNode.onLoadRequestFinish = onFinishBuyToolScuess;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(netNode);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 宝石兑换
    /// </summary>
    /// <param name="oldToolId"></param>
    /// <param name="newToolId"></param>
    /// <param name="mNumAdd"></param>
    /// <param name="onFinishBuyToolFailEvent"></param>
    /// <param name="onFinishBuyToolScuess"></param>
    public void GemExchange(int oldToolId, int newToolId,int mNumAdd, Action<object> onFinishBuyToolFailEvent, Action<object> onFinishBuyToolScuess)
    {
        // oldToolId is sent as ctid, newToolId as ttid and mNumAdd as num. Both callbacks receive
        // null, never the response data.
        string you_fBuyItemfindexfullpath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/shop/GemExchange";

        Hashtable hs = new Hashtable();
        hs.Add("ctid", oldToolId);
        hs.Add("ttid", newToolId);
        hs.Add("num", mNumAdd);
        hs.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

        var netNode = GameManager.GetInstance().NetWorkManager.CreateNetNode(
                                                            "GemCompound",
                                                            NetNodeType.pvz_shop_tool_gem_compound,
                                                            you_fBuyItemfindexfullpath,
                                                         hs);

        netNode.onLoadRequestError = onFinishBuyToolFailEvent;
        netNode.onLoadRequestFinish = onFinishBuyToolScuess;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(netNode);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// Each branch matches both the node type and the description set when the node was created, so
    /// nodes from other managers pass through untouched. When CheckNetDataException returns true
    /// the success callback runs; otherwise the error callback, if any, gets null.
    /// </summary>
    private void ReceiveNetMessageHandle(NetRequestNode netNode,net_state state)
    {
        if (netNode.ID==NetNodeType.pvz_get_shop_data && netNode.description == "GetShopData")
        {
            Debug.LogError("Shop:::" + netNode.netNode.text);
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                netNode.onLoadRequestFinish(netNode);
            }
            else
            {
                if (netNode.onLoadRequestError != null)
                {
                    netNode.onLoadRequestError(null);
                }
            }
        }

        if (netNode.ID==NetNodeType.pvz_shop_buy_tool && netNode.description == "Shop_BuyTool")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                try
                {
                    // If the text cannot be mapped, the error is only logged and neither callback
                    // runs.
                    ShopBuyGoodsResultNetData data = LitJson.JsonMapper.ToObject<ShopBuyGoodsResultNetData>(netNode.FormatResultText);
                    netNode.onLoadRequestFinish(data);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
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

        if (netNode.ID==NetNodeType.pvz_get_shop_exploit_data&&netNode.description== "GetShopExploitData")
        {
                if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
                {
                    if(netNode.onLoadRequestFinish!=null){
                    // Receives the node itself, so the callback passed to
                    // RequestGetMerchandisesByType can read its JsonData.
                    netNode.onLoadRequestFinish(netNode);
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
        if (netNode.ID == NetNodeType.pvz_shop_tool_gem_compound && netNode.description == "GemCompound")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(null);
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
    }
}
