/*
 * Holds the client copy of the player's storage: plants and tools keyed by id, opened grid counts,
 * and the arena, territory and cross-server lineup id lists. Request methods build a network node
 * with a numeric id and description, queue it alone and start it. Initialize registers
 * ReceiveNetMessageHandle, which matches each reply's id and description to a handler that parses
 * it and calls the caller's success or error callback. PraseDataString rebuilds the state from the
 * full storage reply, the remaining methods read or edit that state locally, and Dispose
 * unregisters the handler and nulls everything.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 仓库（背包）管理器
/// </summary>
public class WareHouseManager : IDisposable, ManagerInterface
{
    #region Attribute
    //拥有的植物
    private Dictionary<int, OrganismsInfo> orgWareHouse = null;
    //拥有的道具
    private Dictionary<int, MyToolInfo> toolWareHouse = null;
    //竞技场出战阵型植物,V3.4更新之后跟据服务器的string返回值切割而来
    private List<int> orgListInArena = null;
    
    /// <summary>
    /// 占领出战阵型植物Id。
    /// </summary>
    private List<int> orgListInTerritory = new List<int>();
    //跨服出战阵型植物,V3.4更新之后跟据服务器的string返回值切割而来
    private List<int> orgListInServerBattle = new List<int>();
    #endregion

    /// <summary>
    /// 已开通的道具背包格子数量
    /// </summary>
    private int toolGridNum;

    /// <summary>
    /// 已开通的植物背包格子数量
    /// </summary>
    private int orgGridNum;

    /// <summary>
    /// add Tool 的     addToolsuc 
    /// 客户端做特殊处理getpart 用 
    /// </summary>
    public bool addToolSuc = false;

    /// <summary>
    /// 仓库数据替换事件
    /// </summary>
    public OnWareHouseReplaceDataDelegate OnWareHouseReplaceDataEvent;

    /// <summary>
    /// Does no setup; the reply handler is registered only by Initialize, and the plant and tool
    /// dictionaries and the arena list stay null until a full storage reply is parsed.
    /// </summary>
    public WareHouseManager()
    {
        
    }

    #region Interface Implementation
    public void Initialize()
    {
        // Replies to every request in this class reach their handlers only through this delegate,
        // so Initialize must run before any request is sent; Dispose removes the same delegate.
        GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(ReceiveNetMessageHandle);
    }

    /// <summary>
    /// 获取背包信息。
    /// </summary>
    /// <returns></returns>
    public NetRequestNode CreateGetWareHouseAllDataRequestNode()
    {
        // This endpoint returns the whole storage: the plant list, the tool string, both grid
        // counts and the three lineup id strings that PraseDataString reads.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/Warehouse/index";
        Hashtable par = new Hashtable();
        par.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        //一定要调用这个方法避免和其他 网络请求混在一起
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("WareHose_GetAllData", 101, url, par);
        
        // The node is returned without being queued, so a caller can batch it with other nodes;
        // ReceiveNetMessageHandle matches id 101 with this description, parses the reply and calls
        // onLoadRequestFinish only if the caller set one.
        return node;
    }

    /// <summary>
    /// 发送请求获取背包信息数据
    /// </summary>
    public void SendRequestGetWareHouseAllData()
    {
        NetRequestNode node = CreateGetWareHouseAllDataRequestNode();
        // The node list is cleaned first so that, once this node is added, BeginNetNodeList starts
        // a list holding just this request.
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        // This is the only request in the class that turns the full-screen loading overlay on;
        // every other request method passes false.
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(true);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
        return;
    }

    /// <summary>
    /// 获取竞技场 出战阵型 的所有植物ID
    /// </summary>
    /// <returns></returns>
    public List<int> GetOrganismIdsInArena()
    {
        // Returns the live field, so edits by the caller change the stored lineup; it is null
        // until a parse or UpdateOrgListInArena creates it.
        return this.orgListInArena;
    }

    /// <summary>
    /// 返回出战阵型中的植物ID
    /// </summary>
    /// <returns></returns>
    public List<int> GetOrgIdsInGarden()
    {
        // Null, not an empty list, means the plant dictionary has not been loaded yet, so callers
        // must tell the two apart.
        if (orgWareHouse == null)
        {
            return null;
        }
        List<int> ids = new List<int>();

        foreach (OrganismsInfo orgInfo in this.orgWareHouse.Values)
        {
            // A positive GardenID marks a deployed plant; zero or negative counts as not deployed,
            // the exact complement of the test in GetOrgIdsNotInGarden, so each stored plant lands
            // in exactly one of the two lists.
            if (orgInfo.GardenID > 0)
            {
                ids.Add(orgInfo.Id);
            }
        }
        return ids;
    }

    /// <summary>
    /// 未出战阵型的灵植
    /// </summary>
    /// <returns></returns>
    public List<int> GetOrgIdsNotInGarden()
    {
        if (orgWareHouse == null)
        {
            // Same null-for-unloaded rule as GetOrgIdsInGarden; an empty list means every stored
            // plant is deployed or storage is empty.
            return null;
        }
        List<int> ids = new List<int>();

        foreach (OrganismsInfo orgInfo in this.orgWareHouse.Values)
        {
            if (orgInfo.GardenID <= 0)
            {
                ids.Add(orgInfo.Id);
            }
        }
        return ids;
    }

    /// <summary>
    /// 检查仓库中的灵植是否为竞技场出战灵植
    /// </summary>
    /// <param name="orgId"></param>
    /// <returns></returns>
    public bool CheckOranismIsInArena(int orgId)
    {
        // The arena list starts null, unlike the territory and cross-server lists, which are
        // created with the object, so this check is needed before Contains.
        if (this.orgListInArena == null)
        {
            return false;
        }
        if (this.orgListInArena.Contains(orgId))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 更新arena中的竞技场灵植ID列表
    /// </summary>
    /// <param name="orgIdList"></param>
    /// <returns></returns>
    public bool UpdateOrgListInArena(string orgIdList)
    {
        // An empty or null string means an empty lineup: an existing list is cleared and true
        // returned, while a null list stays null.
        if (string.IsNullOrEmpty(orgIdList))
        {
            if (this.orgListInArena != null)
            {
                this.orgListInArena.Clear();
            }
            return true;
        }

        try
        {
            if (this.orgListInArena == null)
            {
                this.orgListInArena = new List<int>();
            }

            // Ids are converted into a temporary list first, and the stored list is cleared and
            // refilled only after every id converted; for example "12,7" replaces any previous
            // lineup with exactly [12, 7].
            string[] ids = orgIdList.Split(',');
            List<int> orgIds = new List<int>();
            foreach (string id in ids)
            {
                //这个ID真是够让人恶心的，服务器返回的数据居然带有空白字符
                orgIds.Add(UnityUtilty.ConvertData<int>(id));
            }

            this.orgListInArena.Clear();
            foreach (int id in orgIds)
            {
                this.orgListInArena.Add(id);
            }
            return true;
        }
        catch (Exception ex)
        {
            // A conversion exception is logged here and false returned; because the stored list is
            // only touched after all conversions, the previous lineup stays as it was.
            Debug.LogError(ex.Message);
            return false;
        }
    }

    /// <summary>
    /// 向出战占领阵营添加灵植
    /// </summary>
    /// <param name="oid"></param>
    public bool AddOrgToTerritoryList(int oid)
    {
        // Adds only when absent, so the list never gains a duplicate through this method; an id
        // already present returns false and changes nothing.
        if (!this.orgListInTerritory.Contains(oid))
        {
            orgListInTerritory.Add(oid);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 向占领者列表中添加灵植。
    /// </summary>
    /// <param name="orgIds"></param>
    /// <returns></returns>
    public bool AddOrgToTerritoryList(string orgIds)
    {
        // Unlike UpdateOrgListInArena, an empty string counts as failure here and leaves the list
        // unchanged.
        if (string.IsNullOrEmpty(orgIds))
        {
            return false;
        }

        try
        {
            string[] ids = orgIds.Split(',');
            List<int> orgIdList = new List<int>();
            foreach (string id in ids)
            {
                //这个ID真是够让人恶心的，服务器返回的数据居然带有空白字符
                orgIdList.Add(UnityUtilty.ConvertData<int>(id));
            }
            // Merges rather than replaces: existing ids stay and only new ones are appended, so
            // [3] with "3,8" becomes [3, 8]. Since every id is converted before this loop, a bad
            // id in the string adds nothing at all.
            foreach (int orgid in orgIdList)
            {
                if (!this.orgListInTerritory.Contains(orgid))
                {
                    this.orgListInTerritory.Add(orgid);
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            return false;
        }
    }

    /// <summary>
    /// 从出战占领阵营移除灵植
    /// </summary>
    /// <param name="orgId"></param>
    public bool RemoveOrgFromTerritoryList(int orgId)
    {
        // Returns false when the id is not in the list; otherwise the result of List.Remove, which
        // removes only the first occurrence.
        if (this.orgListInTerritory.Contains(orgId))
        {
            return this.orgListInTerritory.Remove(orgId);
        }
        return false;
    }

    /// <summary>
    /// 从出战占领阵营移除灵植
    /// </summary>
    /// <param name="orgIds"></param>
    public bool RemoveOrgFromTerritoryList(string orgIds)
    {
        if (string.IsNullOrEmpty(orgIds))
        {
            return false;
        }

        try
        {
            string[] ids = orgIds.Split(',');
            List<int> orgIdList = new List<int>();
            foreach (string id in ids)
            {
                //这个ID真是够让人恶心的，服务器返回的数据居然带有空白字符
                orgIdList.Add(UnityUtilty.ConvertData<int>(id));
            }
            // Ids not in the list are skipped and the method still returns true; for example [3,
            // 8] with "8,9" becomes [3] and returns true.
            foreach (int orgid in orgIdList)
            {
                if (this.orgListInTerritory.Contains(orgid))
                {
                    this.orgListInTerritory.Remove(orgid);
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            return false;
        }
    }

    /// <summary>
    /// 获取占领者Id列表。
    /// </summary>
    /// <returns></returns>
    public List<int> GetOrganismIdsInTerritory()
    {
        // Returns the live list; after Dispose it is null until a parse supplies a non-empty
        // territory string.
        return this.orgListInTerritory;
    }

    /// <summary>
    /// 获取跨服出战灵植Id列表。
    /// </summary>
    /// <returns></returns>
    public List<int> GetOrganismIdsInServerBattle()
    {
        // Returns the live list, which UpOrgListInServerBattle and PraseDataString replace or
        // refill.
        return this.orgListInServerBattle;
    }

    /// <summary>
    /// 通过灵植ID获取仓库中灵植的图标
    /// </summary>
    /// <param name="orgId"></param>
    /// <returns></returns>
    public Texture2D GetOrganismIconByOrgIdFromWareHouse(int orgId)
    {
        // Logs and returns null when the plant is not in storage; otherwise the icon comes from
        // OrganismManager using the plant's base info.
        OrganismsInfo organism = this.GetOrgByIDfromWareHouse(orgId);
        if (organism != null)
        {
            return GameManager.GetInstance().OrganismManager.GetOrginsmIcon(organism.GetOrganismBaseInfo());
        }
        Debug.LogError("当前仓库不存在植物id为" + orgId + "的植物，请确认");
        return null;
    }

    /// <summary>
    /// 更新跨服出战灵植ID列表
    /// </summary>
    /// <param name="orgIdList"></param>
    /// <returns></returns>
    public bool UpOrgListInServerBattle(string orgIdList)
    {
        // Empty input clears the list and counts as success; the list is expected to exist here,
        // as it is created with the object.
        if (string.IsNullOrEmpty(orgIdList))
        {
            this.orgListInServerBattle.Clear();
            return true;
        }

        try
        {
            // Same convert-then-replace order as UpdateOrgListInArena: a conversion exception is
            // logged, false returned and the previous list kept.
            string[] ids = orgIdList.Split(',');
            List<int> orgIds = new List<int>();
            foreach (string id in ids)
            {
                //这个ID真是够让人恶心的，服务器返回的数据居然带有空白字符
                orgIds.Add(UnityUtilty.ConvertData<int>(id));
            }

            this.orgListInServerBattle.Clear();
            foreach (int id in orgIds)
            {
                this.orgListInServerBattle.Add(id);
            }
            return true;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            return false;
        }
    }


    /// <summary>
    /// 检查仓库中的灵植是否为占领出战灵植
    /// </summary>
    /// <param name="orgId"></param>
    /// <returns></returns>
    public bool CheckOranismIsInTerritory(int orgId)
    {
        if (this.orgListInTerritory == null)
        {
            return false;
        }
        // Membership in the territory list that AddOrgToTerritoryList and
        // RemoveOrgFromTerritoryList maintain, or that the storage reply filled.
        if (this.orgListInTerritory.Contains(orgId))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 检查仓库中的灵植是否为跨服出战灵植
    /// </summary>
    /// <param name="orgId"></param>
    /// <returns></returns>
    public bool CheckOranismIsInCrossServerBattle(int orgId)
    {
        if (this.orgListInServerBattle == null)
        {
            return false;
        }
        // Membership in the list set by UpOrgListInServerBattle or by the storage reply.
        if (this.orgListInServerBattle.Contains(orgId))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 检查仓库中的灵植是否正在部署
    /// </summary>
    /// <param name="orgId"></param>
    /// <returns></returns>
    public bool CheckOranismIsInGarden(int orgId)
    {
        // GetOrgByIDfromWareHouse returns null for an unknown id, so the plant must be in storage
        // before this is called; deployment uses the same GardenID greater than zero rule as
        // GetOrgIdsInGarden.
        OrganismsInfo organism = this.GetOrgByIDfromWareHouse(orgId);
        if (organism.GardenID > 0)
        {
            return true;
        }
        return false;
    }

    public void Dispose()
    {
        // The handler is removed before the data is cleared, so no reply is handled after
        // cleanData has nulled the collections.
        GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(ReceiveNetMessageHandle);
        this.cleanData();
    }

    /// <summary>
    /// 请求进阶灵植提交数据
    /// </summary>
    /// <param name="_FatherWindow"></param>
    /// <param name="oid">灵植ID</param>
    public static void SendUpQuailityRequest(NGUI_windowBase _FatherWindow, string oid)
    {
        // Static and independent of the storage state: it posts to the api endpoint with module
        // and action parameters and ties the node to the calling window.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/amf/api";
        Hashtable par = new Hashtable();
        par.Add("m", "apiorganism");
        par.Add("a", "qualityUp");
        par.Add("oid", oid);
        par.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        // Id 403 with description "qualityUp" has no branch in ReceiveNetMessageHandle, so this
        // class does not process the reply to this request.
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode
            (_FatherWindow, "qualityUp", 403, url, par);

        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
        return;
    }

    /// <summary>
    /// 出售仓库中的物品
    /// </summary>
    /// <param name="id">物品ID</param>
    /// <param name="amount">出售数量</param>
    /// <param name="type">物品类型，1是道具，2是灵植</param>
    /// <param name="onFinishSellItemFailEvent">出售失败后触发</param>
    /// <param name="onFinishSellItemScuess">出售成功后触发</param>
    private void SellItemInWareHouse(int id, int amount, int type, Action<object> onFinishSellItemFailEvent, Action<object> onFinishSellItemScuess)
    {
        // Shared by SellOrgById and SellToolById, which differ only in the type value sent: 1 for
        // tools, 2 for plants.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/shop/Sell";
        Hashtable par = new Hashtable();
        par.Add("type", type);
        par.Add("id", id);
        par.Add("num", amount);
        par.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        // Id 103 with this description routes the reply to SellGoodsInWareHouseHandle, which reads
        // the money field and passes it to onLoadRequestFinish as a string.
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("WareHouse_SellGoods", 103, url, par);
        //请求失败
        node.onLoadRequestError = onFinishSellItemFailEvent;
        //请求成功
        node.onLoadRequestFinish = onFinishSellItemScuess;
        // Same queueing sequence as the other request methods below: clean the list, turn the
        // full-screen overlay off, add this single node, then start it.
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 出售灵植
    /// </summary>
    /// <param name="id">灵植ID</param>
    /// <param name="amount">出售数量</param>
    /// <param name="onFinishSellOrgFailEvent">出售灵植失败后触发</param>
    /// <param name="onFinishSellOrgScuess">出售灵植成功后触发</param>
    public void SellOrgById(int id, int amount, Action<object> onFinishSellOrgFailEvent, Action<object> onFinishSellOrgScuess)
    {
        // Neither this call nor the reply handler removes the plant from orgWareHouse; any local
        // update after a sale must be made by the success callback.
        SellItemInWareHouse(id, amount, 2, onFinishSellOrgFailEvent, onFinishSellOrgScuess);
    }
    /// <summary>
    /// 出售道具
    /// </summary>
    /// <param name="id">道具ID</param>
    /// <param name="amount">出售数量</param>
    /// <param name="onFinishSellToolFailEvent">出售道具失败后触发</param>
    /// <param name="onFinishSellToolScuess">出售道具成功后触发</param>
    public void SellToolById(int id, int amount, Action<object> onFinishSellToolFailEvent, Action<object> onFinishSellToolScuess)
    {
        // Callback order is failure first, then success, as in SellOrgById; the tool amount in
        // toolWareHouse is not reduced here.
        SellItemInWareHouse(id, amount, 1, onFinishSellToolFailEvent, onFinishSellToolScuess);
    }

    /// <summary>
    /// 购买并使用月卡
    /// </summary>
    /// <param name="toolId">月卡ID</param>
    /// <param name="onFinishBuyAndUseToolFailEvent">购买并使用月卡时失败后触发</param>
    /// <param name="onFinishBuyAndUseToolScuess">购买并使用月卡时成功后触发</param>
    public void BuyAndUseVipCard(int toolId, Action<object> onFinishBuyAndUseToolFailEvent, Action<object> onFinishBuyAndUseToolScuess)
    {
        // The reply for id 105 goes to BuyAndUseVipCardHandle, which maps the raw response text to
        // AddVipTimeNetData on success and passes null to the error callback on failure.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/warehouse/BuyAndUseVipCard";
        Hashtable par = new Hashtable();
        par.Add("tid", toolId);
        par.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("WareHouse_BuyAndUseVipCard", 105, url, par);
        //请求失败
        node.onLoadRequestError = onFinishBuyAndUseToolFailEvent;
        //请求成功
        node.onLoadRequestFinish = onFinishBuyAndUseToolScuess;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 开启宝箱
    /// </summary>
    /// <param name="toolId">宝箱道具ID</param>
    /// <param name="num">开启数量</param>
    /// <param name="onSuccessOpenBoxHandle">开启成功后触发</param>
    /// <param name="onFailOpenBoxHandle">开启失败后触发</param>
    public void OpenBox(int toolId, int num, Action<object> onSuccessOpenBoxHandle, Action<object> onFailOpenBoxHandle)
    {
        // Callback order here is success first, then failure, the reverse of the sell and use
        // methods; swapping the arguments at a call site would run the wrong handler.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/reward/OpenBox";
        Hashtable par = new Hashtable();
        par.Add("tid", toolId);
        par.Add("num", num);
        par.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        // OpenBoxHandle maps the reply to OpenBoxNetData; when the reply fails its check, the
        // error callback receives null rather than a server message.
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("WareHouse_OpenBox", 106, url, par);
        //请求失败
        node.onLoadRequestError = onFailOpenBoxHandle;
        //请求成功
        node.onLoadRequestFinish = onSuccessOpenBoxHandle;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 使用道具增加血池
    /// </summary>
    /// <param name="toolID">道具ID</param>
    /// <param name="amount">使用数量</param>
    /// <param name="onAddHpPoolScuess">增加成功后触发</param>
    /// <param name="onAddHpPoolFail">增加失败后触发</param>
    public void AddBloodPool(int toolID, int amount, Action<object> onAddHpPoolScuess, Action<object> onAddHpPoolFail)
    {
        // Also takes success before failure; AddHpPoolHandle passes the reply's inc_val field,
        // number or string, to the success callback as a string.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/warehouse/IncrHpPool";
        Hashtable par = new Hashtable();
        par.Add("tool_id", toolID);
        par.Add("amount", amount);
        par.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("WareHouse_IncrHpPool", 107, url, par);
        //请求成功
        node.onLoadRequestFinish = onAddHpPoolScuess;
        //请求失败
        node.onLoadRequestError = onAddHpPoolFail;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="toolId">道具ID</param>
    /// <param name="amount">使用道具数量</param>
    /// <param name="onFinishUseToolFailEvent">使用道具失败后触发</param>
    /// <param name="onFinishUseToolScuess">使用道具成功后触发</param>
    public void UseToolInWareHouse(int toolId, int amount, Action<object> onFinishUseToolFailEvent, Action<object> onFinishUseToolScuess)
    {
        // The reply for id 104 goes to UseToolInWareHouseHandle, which maps the formatted result
        // to AddVipTimeNetData; the stored tool amount is changed locally only through
        // RemoveToolFromWareHouse.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/warehouse/UseTool";
        Hashtable par = new Hashtable();
        par.Add("tid", toolId);
        par.Add("num", amount);
        par.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("WareHouse_UseTool", 104, url, par);
        //请求失败
        node.onLoadRequestError = onFinishUseToolFailEvent;
        //请求成功
        node.onLoadRequestFinish = onFinishUseToolScuess;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 开通格子。
    /// </summary>
    /// <param name="type">所开格子类型，tool是道具格子，organism是灵植格子</param>
    /// <param name="description">请求描述</param>
    /// <param name="onFinishSellToolFailEvent">开通失败后触发</param>
    /// <param name="onFinishSellToolScuess">开通成功后触发</param>
    private void OpenGridInWareHouse(string type, string description, Action<object> onFinishSellToolFailEvent, Action<object> onFinishSellToolScuess)
    {
        // Both grid kinds share id 102 and differ only by description, and ReceiveNetMessageHandle
        // accepts either; the type parameter tells the server which grid to open.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/Warehouse/Opengrid";
        Hashtable par = new Hashtable();
        par.Add("type", type);
        par.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(description, 102, url, par);
        //请求失败
        node.onLoadRequestError = onFinishSellToolFailEvent;
        //请求成功
        node.onLoadRequestFinish = onFinishSellToolScuess;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 开通灵植格子
    /// </summary>
    /// <param name="onFinishOpenOrgGridFailEvent"></param>
    /// <param name="onFinishOpenOrgGridScuess"></param>
    public void OpenOrgGridInWareHouse(Action<object> onFinishOpenOrgGridFailEvent, Action<object> onFinishOpenOrgGridScuess)
    {
        // On success the callback receives null, not the new count; orgGridNum changes locally
        // only through AddOrgGridAmount or a new storage parse.
        OpenGridInWareHouse("organism", "WareHouse_OpenOrgGrid",  onFinishOpenOrgGridFailEvent, onFinishOpenOrgGridScuess);
    }

    /// <summary>
    /// 开通道具封印格子
    /// </summary>
    /// <param name="onFinishOpenToolGridFailEvent"></param>
    /// <param name="onFinishOpenToolGridScuess"></param>
    public void OpenToolGridInWareHouse(Action<object> onFinishOpenToolGridFailEvent, Action<object> onFinishOpenToolGridScuess)
    {
        // There is no local counterpart to AddOrgGridAmount for tools, so toolGridNum changes only
        // when the full storage reply is parsed again.
        OpenGridInWareHouse("tool", "WareHouse_OpenToolGrid", onFinishOpenToolGridFailEvent, onFinishOpenToolGridScuess);
    }

    /// <summary>
    /// 单纯的更新植物资料，提供给装备，技能替换之后的数据替换
    /// </summary>
    /// <param name="orgInfo"></param>
    public void UpdateOrgInfoHandle(ChangeOrganismInfo orgInfo)
    {
        // Edits the stored entry in place under its existing key; the dictionary indexer throws if
        // the id is not in storage.
        orgWareHouse[orgInfo.id].ChangeOrganismInfo(orgInfo);
    }

    /// <summary>
    /// 资料替换，提供给营救提2，领地掉宝
    /// </summary>
    /// <param name="oldOrg"></param>
    /// <param name="changeOrgInfo"></param>
    public void UpdateOrgInfoHandle(OrganismsInfo oldOrg, ChangeOrganismInfo changeOrgInfo)
    {
        //同一个灵植
        if (oldOrg.Id == changeOrgInfo.id)
        {
            // Same id: the stored entry is updated in place and keeps its key.
            orgWareHouse[changeOrgInfo.id].ChangeOrganismInfo(changeOrgInfo);
        }
        //不同灵植替换（）
        else
        {
            // Different id: a new OrganismsInfo is built from the old one, the change applied to
            // it, the old key removed and the result stored under newOrg.Id; Add throws if a plant
            // with that id is already stored.
            OrganismsInfo newOrg = new OrganismsInfo(oldOrg);
            newOrg.ChangeOrganismInfo(changeOrgInfo);
            orgWareHouse.Remove(oldOrg.Id);
            orgWareHouse.Add(newOrg.Id, newOrg);
        }
    }

    /// <summary>
    /// 资料替换，提供给营救提2，领地掉宝
    /// </summary>
    /// <param name="oldOrgId"></param>
    /// <param name="changeOrgInfo"></param>
    public void UpdateOrgInfoHandle(int oldOrgId, ChangeOrganismInfo changeOrgInfo)
    {
        //同一个灵植
        if (oldOrgId == changeOrgInfo.id)
        {
            orgWareHouse[changeOrgInfo.id].ChangeOrganismInfo(changeOrgInfo);
        }
        //不同灵植替换（）
        else
        {
            // The old plant is fetched by key, so an unknown oldOrgId throws from the indexer
            // before anything is removed; otherwise this matches the overload taking an
            // OrganismsInfo.
            OrganismsInfo newOrg = new OrganismsInfo(orgWareHouse[oldOrgId]);
            newOrg.ChangeOrganismInfo(changeOrgInfo);
            orgWareHouse.Remove(oldOrgId);
            orgWareHouse.Add(newOrg.Id, newOrg);
        }

    }
    #endregion

    #region Public Method
    #endregion

    #region NetMessageHandle



    /// <summary>
    /// 处理开通格子的数据
    /// </summary>
    /// <param name="netNode"></param>
    private void OpenGridNetDataHandle(NetRequestNode netNode)
    {
        //开通格子失败
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode) == false)
        {
            // Status 0 passes the raw result to the error callback; status -1 treats the result as
            // an error id and passes the info from ExcepitonManager; any other status calls
            // neither callback.
            if (netNode.NetException.status == 0)
            {
                netNode.onLoadRequestError(netNode.NetException.result);
            }
            else if (netNode.NetException.status == -1)
            {
                netNode.onLoadRequestError(GameManager.GetInstance().ExcepitonManager.GetExcepitonInfoById(UnityUtilty.ConvertData<int>(netNode.NetException.result)));
            }
        }
        //开通格子成功
        else
        {
            if (netNode.onLoadRequestFinish != null)
            {
                // The success callback receives null, so the caller must adjust grid counts
                // itself.
                netNode.onLoadRequestFinish(null);
            }
        }
    }

    /// <summary>
    /// 处理出售仓库灵植数据
    /// </summary>
    /// <param name="netNode"></param>
    private void SellGoodsInWareHouseHandle(NetRequestNode netNode)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode) == false)
        {
            if (netNode.NetException.status == 0)
            {
                netNode.onLoadRequestError(netNode.NetException.result);
            }
            else if (netNode.NetException.status == -1)
            {
                netNode.onLoadRequestError(GameManager.GetInstance().ExcepitonManager.GetExcepitonInfoById(UnityUtilty.ConvertData<int>(netNode.NetException.result)));
            }
        }
        else
        {
            // Without a money field the success callback is never called; a number is converted
            // with ToString and a string value is passed as is, so the callback always receives a
            // string.
            if (netNode.JsonData.ContainsKey("money"))
            {
                if (netNode.JsonData["money"].Type == JSONValueType.Number)
                {
                    netNode.onLoadRequestFinish(netNode.JsonData["money"].ToString());
                }
                else
                {
                    netNode.onLoadRequestFinish(netNode.JsonData["money"].Str);
                }
                
            }
        }
    }

    /// <summary>
    /// 更新植物将信息
    /// </summary>
    /// <param name="obj"></param>
    private void OnUpdateOrgInfoEventHandle(object obj)
    {
        // Anything that is not an OrganismInfoListNetData with a list is ignored; each entry then
        // updates the stored plant with the same id, and an id missing from storage throws from
        // the indexer.
        OrganismInfoListNetData retValue = obj as OrganismInfoListNetData;
        if (retValue == null || retValue.orgs == null)
        {
            return;
        }
        //更新灵植将信息
        foreach (ChangeOrganismInfo changeOrgInfo in retValue.orgs)
        {
            this.orgWareHouse[changeOrgInfo.id].ChangeOrganismInfo(changeOrgInfo);
        }
    }

    /// <summary>
    /// 刷新战斗阵型中的灵植信息
    /// </summary>
    /// <param name="orgIds"></param>
    public void RequestUpdateBattleOrgInfo(string orgIds, Action<object> OnUpdateOrgInfoSucessEvent, Action<object> OnUpdateOrgInfoFailEvent)
    {
        // Delegates entirely to OrganismManager; storage here is updated only if the passed
        // success callback does it.
        GameManager.GetInstance().OrganismManager.RequestOrgsInfoByIds(orgIds, OnUpdateOrgInfoSucessEvent, OnUpdateOrgInfoFailEvent);
    }

    /// <summary>
    /// 处理使用道具数据
    /// </summary>
    /// <param name="netNode"></param>
    private void UseToolInWareHouseHandle(NetRequestNode netNode)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode) == false)
        {
            // Same status handling as OpenGridNetDataHandle: raw result for status 0, looked-up
            // error info for status -1.
            if (netNode.NetException.status == 0)
            {
                netNode.onLoadRequestError(netNode.NetException.result);
            }
            else if (netNode.NetException.status == -1)
            {
                netNode.onLoadRequestError(GameManager.GetInstance().ExcepitonManager.GetExcepitonInfoById(UnityUtilty.ConvertData<int>(netNode.NetException.result)));
            }
        }
        else
        {
            AddVipTimeNetData retValue = null;
            try
            {
                // Parses FormatResultText, not the raw text used by the VIP card and box handlers;
                // a parse failure logs both texts and calls neither callback.
                retValue = LitJson.JsonMapper.ToObject<AddVipTimeNetData>(netNode.FormatResultText); 
                netNode.onLoadRequestFinish(retValue);
            }
            catch (Exception ex)
            {
                Debug.LogError("netNode.FormatResultText:::" + netNode.FormatResultText);
                Debug.LogError(ex.Message + "  " + netNode.netNode.text);
            }
        }
    }

    /// <summary>
    /// 购买并使用月卡
    /// </summary>
    /// <param name="netNode"></param>
    private void BuyAndUseVipCardHandle(NetRequestNode netNode)
    {
        // Unlike the grid, sell and use handlers, a failed check here passes null to the error
        // callback, with no server message or looked-up error.
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
        {
            AddVipTimeNetData retValue = null;
            try
            {
                // Mapped from the raw response text; if mapping throws, only the message is logged
                // and no callback runs.
                retValue = LitJson.JsonMapper.ToObject<AddVipTimeNetData>(netNode.netNode.text);
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(retValue);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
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

    /// <summary>
    /// 开启宝箱处理事件。
    /// </summary>
    /// <param name="netNode"></param>
    private void OpenBoxHandle(NetRequestNode netNode)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
        {
            OpenBoxNetData retValue = null;
            try
            {
                // Mapped from the raw text into OpenBoxNetData, which the success callback
                // receives as object; a mapping exception is logged and no callback runs.
                retValue = LitJson.JsonMapper.ToObject<OpenBoxNetData>(netNode.netNode.text);
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(retValue);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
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

    private void AddHpPoolHandle(NetRequestNode netNode)
    {
        // Logs the raw reply on every call, whether or not it passes the check.
        Debug.LogError(netNode.netNode.text);
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
        {
            // A reply without inc_val calls neither callback.
            if (netNode.JsonData.ContainsKey("inc_val"))
            {
                string hpPool = null;
                // A number is converted with ToString and a string used as is; any other JSON type
                // leaves hpPool null, which is still passed to the success callback.
                if (netNode.JsonData["inc_val"].Type == JSONValueType.Number)
                {
                    hpPool = netNode.JsonData["inc_val"].ToString();
                }
                else if (netNode.JsonData["inc_val"].Type == JSONValueType.String)
                {
                    hpPool = netNode.JsonData["inc_val"].Str;
                }
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(hpPool);
                }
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

    #endregion

    #region Private Method

    /// <summary>
    /// 接收Http消息的委托
    /// 收到与我有关的消息时处理
    /// </summary>
    /// <param name="netNode"></param>
    /// <param name="state"></param>
    private void ReceiveNetMessageHandle(NetRequestNode netNode, net_state state)
    {
        // A reply is claimed only when both the numeric id and the description set by the matching
        // request method agree: 101 full storage, 102 either grid, 103 sell, 104 use tool, 105 VIP
        // card, 106 box, 107 hp pool. Replies matching none of these pairs are ignored here.
        if (netNode.ID == 101
            && netNode.description == "WareHose_GetAllData")
        {
            // A reply failing its check calls no callback, and a null JsonData makes PraseData
            // return false, which also suppresses the callback.
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                bool isSucess = this.PraseData(netNode);
                if (isSucess && netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(null);
                }
            }
        }
        else if (netNode.ID == 102
            && ((netNode.description == "WareHouse_OpenOrgGrid")
            || (netNode.description == "WareHouse_OpenToolGrid")))
        {
            this.OpenGridNetDataHandle(netNode);
        }
        else if (netNode.ID == 103
           && netNode.description == "WareHouse_SellGoods")
        {
            this.SellGoodsInWareHouseHandle(netNode);
        }
        else if (netNode.ID == 104
            && netNode.description == "WareHouse_UseTool")
        {
            this.UseToolInWareHouseHandle(netNode);
        }
        else if (netNode.ID == 105
           && netNode.description == "WareHouse_BuyAndUseVipCard")
        {
            // Logs the raw reply before handling it.
            Debug.LogError("message::" + netNode.netNode.text);
            this.BuyAndUseVipCardHandle(netNode);
        }
        else if (netNode.ID == 106
         && netNode.description == "WareHouse_OpenBox")
        {
            this.OpenBoxHandle(netNode);
        }
        else if (netNode.ID == 107
            && netNode.description == "WareHouse_IncrHpPool")
        {
            this.AddHpPoolHandle(netNode);
        }
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    private void cleanData()
    {
        // Logs on every clear.
        Debug.LogError("cleanData-----------");

        if (this.orgListInTerritory != null)
        {
            this.orgListInTerritory.Clear();
        }
        if (this.orgListInServerBattle != null)
        {
            this.orgListInServerBattle.Clear();
        }
        if (this.orgListInArena != null)
        {
            this.orgListInArena.Clear();
        }
        // Lists are cleared before being nulled; afterwards the three lists and both dictionaries
        // are null, so the getters return null and only a later parse carrying data recreates
        // them.
        this.orgListInArena = null;
        this.orgListInTerritory = null;
        this.orgListInServerBattle = null;
        if (this.orgWareHouse != null)
        {
            this.orgWareHouse.Clear();
        }
        this.orgWareHouse = null;
        if (this.toolWareHouse != null)
        {
            this.toolWareHouse.Clear();
        }
        this.toolWareHouse = null;
    }

    /// <summary>     
    /// 解析背包数据
    /// </summary>   
    /// <returns></returns>  
    private bool PraseData(NetRequestNode netRequest)
    {
        // The parsed JsonData is only tested for null; the state is then rebuilt by mapping
        // FormatResultText again through LitJson.
        if (netRequest.JsonData == null)
        {
            return false;
        }
        else
        {
            this.PraseDataString(netRequest.FormatResultText);
        }
        return true;
    }

    /// <summary>     
    /// 解析背包数据
    /// </summary>   
    /// <returns></returns>  
    public void PraseDataString(string dataStr)
    {
        // Public so a storage string from another source can be loaded the same way; a null
        // mapping result leaves every field as it was.
        WareHouseData retValue = LitJson.JsonMapper.ToObject<WareHouseData>(dataStr);
        if (retValue == null)
        {
            return;
        }
        
        //解析道具数据
        this.FormatToolData(retValue.tools);
        //解析灵植数据
        this.FormatOrganismData(retValue.organisms);

        // Grid counts are copied on every successful mapping, unlike the lineup lists below, which
        // change only when their strings are non-empty.
        this.orgGridNum = retValue.orgGridNum;
        this.toolGridNum = retValue.toolGridNum;
        // Each lineup list is replaced with a fresh list only when its string is non-empty; an
        // empty string keeps whatever list was there before, including null after Dispose.
        if (!string.IsNullOrEmpty(retValue.orgInArena))
        {
            this.orgListInArena = new List<int>();
            // For example "5,9,14" yields [5, 9, 14]; there is no try block here, so a conversion
            // exception propagates out of the parse.
            string[] idStrArray = retValue.orgInArena.Split(new char[] { ',' });
            for (int i = 0; i < idStrArray.Length; i++)
            {
                this.orgListInArena.Add(UnityUtilty.ConvertData<int>(idStrArray[i]));
            }
        }

        if (!string.IsNullOrEmpty(retValue.orgInServerbattle))
        {
            this.orgListInServerBattle = new List<int>();
            string[] idStrArray = retValue.orgInServerbattle.Split(new char[] { ',' });
            for (int i = 0; i < idStrArray.Length; i++)
            {
                this.orgListInServerBattle.Add(UnityUtilty.ConvertData<int>(idStrArray[i]));
            }
        }

        if (!string.IsNullOrEmpty(retValue.orgInTerritory))
        {
            this.orgListInTerritory = new List<int>();
            string[] idStrArray = retValue.orgInTerritory.Split(new char[] { ',' });
            for (int i = 0; i < idStrArray.Length; i++)
            {
                this.orgListInTerritory.Add(UnityUtilty.ConvertData<int>(idStrArray[i]));
            }
        }
    }

    /// <summary>
    /// 解析道具数据
    /// </summary>
    /// <param name="toolData"></param>
    private void FormatToolData(string toolData)
    {
        // An empty tool string leaves the previous dictionary in place, which is null on first
        // load, rather than producing an empty one.
        if (!string.IsNullOrEmpty(toolData))
        {
            this.toolWareHouse = new Dictionary<int, MyToolInfo>();
            // The format is id,amount pairs separated by ';'; empty segments such as a trailing
            // ';' are skipped, so "12,3;40,1;" gives tool 12 with amount 3 and tool 40 with amount
            // 1. A repeated id throws from Dictionary.Add.
            string[] toolGropData = toolData.Split(new char[] { ';' });
            for (int i = 0; i < toolGropData.Length; i++)
            {
                if (!string.IsNullOrEmpty(toolGropData[i]))
                {
                    string[] data = toolGropData[i].Split(new char[] { ',' });
                    // Only the first two fields of each segment are read; a segment with a single
                    // field throws an index exception.
                    MyToolInfo tool = new MyToolInfo(UnityUtilty.ConvertData<int>(data[0]), UnityUtilty.ConvertData<int>(data[1]));
                    this.toolWareHouse.Add(tool.ToolId, tool);
                }
            }
        }
    }

    /// <summary>
    /// 解析灵植的数据
    /// </summary>
    /// <param name="orgData"></param>
    private void FormatOrganismData(List<WareHouseOrg> orgData)
    {
        // A null list keeps the previous dictionary; a non-null list, even an empty one, replaces
        // it.
        if (orgData != null)
        {
            this.orgWareHouse = new Dictionary<int, OrganismsInfo>();
            foreach (WareHouseOrg org in orgData)
            {

                // Keyed by the Id the OrganismsInfo constructor takes from the reply entry; a
                // repeated id throws from Add.
                OrganismsInfo orgInfo = new OrganismsInfo(org);
                this.orgWareHouse.Add(orgInfo.Id, orgInfo);
            }
        }
    }

    /// <summary>
    /// 解析道具背包和灵植背包开始格子数
    /// </summary>
    /// <param name="data"></param>
    private void GetGridInfoInWareHouse(JsonData data)
    {
        if (JsonHelper.Container("orgGridNum", data))
        {
            // Each count is updated only when its key is present; the value is read through
            // ToString and then converted.
            this.orgGridNum = UnityUtilty.ConvertData<int>(data["orgGridNum"].ToString());
        }
        if (JsonHelper.Container("toolGridNum", data))
        {
            this.toolGridNum = UnityUtilty.ConvertData<int>(data["toolGridNum"].ToString());
        }
    }
    /// <summary>
    /// 解析占领灵植
    /// </summary>
    /// <param name="data"></param>
    private void GetInTerritoryOrgList(JsonData data)
    {
        if (JsonHelper.Container("orgInTerritory", data))
        {
            // Whenever the key is present the list is replaced, so an empty value yields an empty
            // list; PraseDataString instead keeps the old list for an empty string.
            this.orgListInTerritory = new List<int>();
            string orgIdStr = data["orgInTerritory"].ToString();
            if (string.IsNullOrEmpty(orgIdStr))
            {
                return;
            }
            string[] idStrArray = orgIdStr.Split(new char[] { ',' });
            for (int i = 0; i < idStrArray.Length; i++)
            {
                this.orgListInTerritory.Add(UnityUtilty.ConvertData<int>(idStrArray[i]));
            }
        }
    }
    /// <summary>
    /// 解析竞技场出战灵植
    /// </summary>
    /// <param name="data"></param>
    private void GetInArenaOrgList(JsonData data)
    {
        if (data == null)
        {
            return;
        }
        if (JsonHelper.Container("orgInArena", data))
        {
            if (data == null)
            {
                return;
            }
            // A present key with a null or empty value leaves this new empty list in place.
            this.orgListInArena = new List<int>();
            string orgIdStr = null;
            if (data["orgInArena"] != null)
            {
                orgIdStr = data["orgInArena"].ToString();
            }
            if (string.IsNullOrEmpty(orgIdStr))
            {
                return;
            }
            string[] idStrArray = orgIdStr.Split(new char[] { ',' });
            for (int i = 0; i < idStrArray.Length; i++)
            {
                this.orgListInArena.Add(UnityUtilty.ConvertData<int>(idStrArray[i]));
            }
        }
        
    }

    /// <summary>
    /// 解析跨服出战灵植
    /// </summary>
    /// <param name="data"></param>
    private void GetInServerBattleOrgList(JsonData data)
    {
        if (data == null)
        {
            return;
        }
        if (JsonHelper.Container("orgInServerbattle", data))
        {
            if (data == null)
            {
                return;
            }
            // Same handling as GetInArenaOrgList, for the key orgInServerbattle.
            this.orgListInServerBattle = new List<int>();
            string orgIdStr = null;
            if (data["orgInServerbattle"] != null)
            {
                orgIdStr = data["orgInServerbattle"].ToString();
            }
            if (string.IsNullOrEmpty(orgIdStr))
            {
                return;
            }
            string[] idStrArray = orgIdStr.Split(new char[] { ',' });
            for (int i = 0; i < idStrArray.Length; i++)
            {
                this.orgListInServerBattle.Add(UnityUtilty.ConvertData<int>(idStrArray[i]));
            }
        }

    }

    /// <summary>
    /// 返回仓库中所有植物的集合 若true是反向排序
    /// </summary>
    /// <returns></returns>
    public List<OrganismsInfo> getAllOrgfromWareHouse(bool isReverseOrderByLevel)
    {
        // A new list is built, so sorting it leaves storage untouched; the plant dictionary must
        // already be loaded.
        List<OrganismsInfo> orgInfoList = new List<OrganismsInfo>();
        foreach (OrganismsInfo info in this.orgWareHouse.Values)
        {
            orgInfoList.Add(info);
        }
        // false sorts by Grade from highest to lowest through Org_SortByLevel, true from lowest to
        // highest; grades 3, 1, 5 give 5, 3, 1 or 1, 3, 5.
        if (!isReverseOrderByLevel)
        {
            orgInfoList.Sort(Org_SortByLevel);
        }
        else
        {
            orgInfoList.Sort(Org_SortByLevel_re);
        }
        
        return orgInfoList;
    }

    /// <summary>
    /// 获取道具列表
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, MyToolInfo> GetToolList()
    {
        // Returns the live dictionary, null before a non-empty tool string has been parsed.
        return this.toolWareHouse;
    }

    /// <summary>
    /// 按照类型返回道具信息
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<MyToolInfo> GetToolsByType(int type)
    {
        List<MyToolInfo> retList = new List<MyToolInfo>();
        // Exact match on the type from each tool's GetToolInfo; the tool dictionary must already
        // be loaded.
        foreach (MyToolInfo info in this.toolWareHouse.Values)
        {
            if (info.GetToolInfo().ToolType == type)
            {
                retList.Add(info);
            }
        }
        return retList;
    }

    /// <summary>
    /// 按照取值范围(minType, maxType)返回道具信息
    /// </summary>
    /// <param name="minType"></param>
    /// <param name="maxType"></param>
    /// <returns></returns>
    public List<MyToolInfo> GetToolsByTypeRange(int minType, int maxType)
    {
        List<MyToolInfo> retList = new List<MyToolInfo>();
        foreach (MyToolInfo info in this.toolWareHouse.Values)
        {
            // Both bounds are exclusive: minType 2 and maxType 5 select types 3 and 4 only.
            if (info.GetToolInfo().ToolType > minType && info.GetToolInfo().ToolType < maxType)
            {
                retList.Add(info);
            }
        }
        return retList;
    }

    /// <summary>
    /// 获取灵植列表
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, OrganismsInfo> GetOrgList()
    {
        // Returns the live dictionary, null before the first plant list has been parsed and after
        // Dispose.
        return this.orgWareHouse;
    }

    /// <summary>
    /// 移除灵植，提供给领地
    /// </summary>
    /// <param name="orgId"></param>
    public void RemoveOrgFromWareHouse(int orgId)
    {
        // An absent id only logs and returns.
        if (!this.orgWareHouse.ContainsKey(orgId))
        {
            Debug.LogError("错误：仓库中当前没有植物id为" + orgId + "的植物");
            return;
        }
        this.orgWareHouse.Remove(orgId);
    }

    /// <summary>
    /// 从道具仓库中移除固定数量的道具
    /// </summary>
    /// <param name="tool"></param>
    public bool RemoveToolFromWareHouse(MyToolInfo tool, int removeToolAmount)
    {
        if (tool == null)
        {
            return false;
        }
        // A null tool returns false; otherwise removal is delegated by ToolId.
        return RemoveToolFromWareHouse(tool.ToolId, removeToolAmount);
    }

    public bool AddTool(MyToolInfo info)
    {
        try
        {
            // For a missing id the lookup returns a fresh zero-amount object that is not in the
            // dictionary, so the ContainsKey test decides; the caller's info object itself is then
            // stored.
            MyToolInfo newTool = GetMyToolInfoByIDfromWareHouse(info.ToolId);
            if (newTool == null || !this.toolWareHouse.ContainsKey(info.ToolId))
            {
                this.toolWareHouse.Add(info.ToolId, info);
            }
            else
            {
                // Existing entry: amounts are summed into the stored object and info is not kept.
                // If the tool dictionary is null, the lookup returns null and the ContainsKey call
                // throws, which is caught and reported as false.
                newTool.ToolAmount += info.ToolAmount;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("add Too fail Exception::" + ex.Message);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 向道具仓库中添加道具
    /// </summary>
    /// <param name="id"></param>
    /// <param name="amount"></param>
    public bool AddTool(int id, int amount)
    {
        try
        {
            // A missing id yields a zero-amount placeholder, so it takes the first branch and a
            // new MyToolInfo(id, amount) is stored.
            MyToolInfo newTool = GetMyToolInfoByIDfromWareHouse(id);
            if (newTool == null || newTool.ToolAmount == 0)
            {
                newTool = new MyToolInfo(id, amount);
                // A stored entry with amount 0 is replaced rather than incremented; stored 0 plus
                // amount 4 stores a new object holding 4.
                if (this.toolWareHouse.ContainsKey(id))
                {
                    this.toolWareHouse[id] = newTool;
                }
                else
                {
                    this.toolWareHouse.Add(id, newTool);
                }
                // addToolSuc is set on both success paths; this class only ever sets it to true.
                this.addToolSuc = true;
            }
            else
            {
                // Stored 2 plus amount 3 gives 5 on the same stored object.
                newTool.ToolAmount += amount;
                this.addToolSuc = true;
            }
        }
        catch (Exception ex)
        {
            // A null tool dictionary ends here with false, since the lookup returns null and the
            // dictionary access throws.
            Debug.LogError("add Too fail Exception::" + ex.Message);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 往仓库中添加灵植
    /// </summary>
    /// <param name="info"></param>
    public void AddOrgansim(OrganismsInfo info)
    {
        // Stores a new OrganismsInfo built from info, keyed by info.Id; a plant already stored
        // under that id makes Add throw.
        OrganismsInfo newOrganism = new OrganismsInfo(info);
        this.orgWareHouse.Add(info.Id, newOrganism);
    }

    /// <summary>
    /// 往仓库中添加灵植。
    /// </summary>
    /// <param name="Info"></param>
    public void AddOrgansim(RewardOrginfo Info)
    {
        // Keyed by the Id the constructor derives from the reward entry; a duplicate id throws
        // from Add.
        OrganismsInfo info = new OrganismsInfo(Info);
        this.orgWareHouse.Add(info.Id, info);
    }

    private static int Org_SortByLevel(OrganismsInfo A, OrganismsInfo B)
    {
        // Compares the second argument's grade to the first, so higher grades sort first.
        return B.Grade.CompareTo(A.Grade); ;
    }

    private static int Org_SortByLevel_re(OrganismsInfo B, OrganismsInfo A)
    {
        // The parameter names are swapped, so this compares the first argument to the second and
        // sorts lower grades first.
        return B.Grade.CompareTo(A.Grade); ;
    }

    /// <summary>
    /// 获取已打开的灵植格子数量
    /// </summary>
    /// <returns></returns>
    public int GetOpenedOrgGridAmount()
    {
        // Value from the last storage parse plus any AddOrgGridAmount calls since.
        return this.orgGridNum;
    }

    /// <summary>
    /// 增加灵植格子
    /// </summary>
    /// <param name="amount"></param>
    public void AddOrgGridAmount(int amount)
    {
        // Changes only the local count without contacting the server; the next full storage parse
        // overwrites it.
        this.orgGridNum += amount;
    }

    /// <summary>
    /// 返回开启的道具格子数量
    /// </summary>
    /// <returns></returns>
    public int GetOpenedToolGridAmount()
    {
        return this.toolGridNum;
    }


    /// <summary>
    /// 通过ID查询道具
    /// </summary>
    /// <param name="id"></param>
    public MyToolInfo GetMyToolInfoByIDfromWareHouse(int id)
    {

        // Three outcomes: null when no tool dictionary exists, the stored object when the id is
        // present, and otherwise a new MyToolInfo(id, 0) that is not added to storage, so changes
        // made to it are lost.
        if (this.toolWareHouse == null)
        {
            Debug.LogError("toolWareHouse is null");
            return null;
        }

        if (this.toolWareHouse.ContainsKey(id))
        {
            return this.toolWareHouse[id];
        }
        else
        {
            Debug.LogError("仓库中没有ID为" + id + "的道具");
            return new MyToolInfo(id, 0);
        }
    }

    /// <summary>
    /// 通过ID查询灵植
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public OrganismsInfo GetOrgByIDfromWareHouse(int id)
    {
        // Returns null for an unknown id; the plant dictionary must already be loaded.
        if (this.orgWareHouse.ContainsKey(id))
        {
            return this.orgWareHouse[id];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 移除固定数量的道具
    /// </summary>
    /// <param name="toolId"></param>
    /// <param name="removeToolAmount"></param>
    /// <returns></returns>
    public bool RemoveToolFromWareHouse(int toolId, int removeToolAmount)
    {
        // Returns false without any change when the id is absent or the stored amount is too
        // small.
        if (!toolWareHouse.ContainsKey(toolId))
        {
            Debug.LogError("错误：仓库中当前没有道具id为" + toolId + "的道具");
            return false;
        }
        MyToolInfo tool = toolWareHouse[toolId];
        if (tool != null)
        {
            // With 5 stored: removing 6 fails, removing 5 deletes the entry, removing 3 leaves 2.
            if (tool.ToolAmount < removeToolAmount)
            {
                Debug.LogError("错误：当前道具id为" + toolId + "的道具不足" + removeToolAmount);
                return false;
            }
            // An exactly emptied tool is removed rather than kept at 0, so later lookups return
            // the zero-amount placeholder.
            if (tool.ToolAmount - removeToolAmount == 0)
            {
                toolWareHouse.Remove(toolId);
            }
            else
            {
                tool.ToolAmount -= removeToolAmount;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 从灵植仓库中移除灵植。
    /// </summary>
    /// <param name="orginfo"></param>
    public void RemoveOrgFromWareHouse(OrganismsInfo orginfo)
    {
        // Delegates by Id; a plant not in storage only logs.
        RemoveOrgFromWareHouse(orginfo.Id);
    }

    /// <summary>
    /// 查找可以学习技能的道具,按技能类型
    /// </summary>
    /// <param name="orgInfo"></param>
    /// <returns></returns>
    public List<MyToolInfo> FindLearnSkillBook(OrganismsInfo orgInfo)
    {
        List<MyToolInfo> learnSkillBookInfoList = new List<MyToolInfo>();

        // Tools are read through the GameManager's WareHouseManager instance, not necessarily this
        // one, and only those of type 5 are considered.
        List<MyToolInfo> tools = GameManager.GetInstance().WareHouseManager.GetToolsByType(5);

        foreach (MyToolInfo tool in tools)
        {
            //属性一样 添加菜单  ||  属性等于0 通用属性
            if (orgInfo.GetOrganismBaseAttributeInfo().SkillGrowList.Contains(tool.GetToolInfo().ToolAttrbute))
            {
                // A tool is added when its attribute is in the plant's SkillGrowList, and
                // separately when its attribute is 0, so a tool with attribute 0 that is also in
                // SkillGrowList appears twice.
                learnSkillBookInfoList.Add(tool);
            }
            if (tool.GetToolInfo().ToolAttrbute == 0)
            {
                learnSkillBookInfoList.Add(tool);
            }
        }
        return learnSkillBookInfoList;
    }
    #endregion
}
