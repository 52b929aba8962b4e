/*
 * Keeps the player's friend lists in memory and sends the friend-related HTTP requests, routing
 * each server reply back to a caller. Initialize creates friendData and registers
 * ReceiveNetMessageHandle with the network manager; Dispose clears the lists and unregisters it.
 * Each Send method builds a form hash with the session cookie, wraps it in a NetRequestNode tagged
 * with a command ID and description, and starts it through the network manager. Replies arrive in
 * ReceiveNetMessageHandle. It either fires the shared FirendManagerRequestEvents_OK callback or
 * calls the node's own onLoadRequestFinish with parsed JSON. The local list helpers edit
 * friendData directly and send nothing to the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// SendAgreeAndRefuse sends the chosen member as its int value under "agree_type". The same value
/// is also kept in the static art field.
/// </summary>
public enum Agree_RefuseType
{
    INVALIDATE=0,
    AGREE=1,
    REFUSE=2,
    ALL=3,
    AGREE_ADD=4,
    REFUSE_ADD=5,
}
public class FriendManager : System.IDisposable,ManagerInterface
{
    /// <summary>
    /// Replaced wholesale when a GetAllFriendsInfo reply is parsed, so references to the old object
    /// go stale after that reply.
    /// </summary>
    public FriendDataClass friendData;

    /// <summary>
    /// One field shared by every request that takes events_OK, so a second Send call overwrites the
    /// callback of an earlier request that has not yet been answered.
    /// </summary>
    public FriendManagerDelegate FirendManagerRequestEvents_OK;
    public FriendManagerDelegate FirendManagerRequestEvents_NO;
    /// <summary>
    /// Static, so the last agree or refuse choice is shared across all FriendManager instances. It
    /// is written only by the two agree/refuse Send methods.
    /// </summary>
    public static Agree_RefuseType art;
    
    #region ManagerInterface member

    /// <summary>
    /// Only creates friendData when it is null, so calling this again keeps existing data. It must
    /// run before any reply can reach ReceiveNetMessageHandle.
    /// </summary>
    public void Initialize()
    {
        if (friendData == null)
        {
            friendData = new FriendDataClass();
        }
        GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(this.ReceiveNetMessageHandle);
    }
    /// <summary>
    /// Empties the three lists but keeps the friendData object itself, so later lookups find empty
    /// lists rather than null.
    /// </summary>
    public void Dispose()
    {
        if (friendData != null)
        {
            if (friendData.friends_info != null) {
                friendData.friends_info.Clear();      
            }     
            if (friendData.friends_add_info != null)
            {
                friendData.friends_add_info.Clear();
            }
            if (friendData.friends_apply_info != null)
            {
                friendData.friends_apply_info.Clear();
            }  
        }
        // Removal works because delegates made from the same method group on the same instance
        // compare equal to the one added in Initialize.
        GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(this.ReceiveNetMessageHandle);
    }
    public static Agree_RefuseType GetAgree_RefuseType()
    {
        return art;
    }
    public static void SetAgree_RefuseType(Agree_RefuseType type)
    {
        art = type;
    }

    /// <summary>
    /// Copies the parsed reply into friendData only when friendData is null; if friendData already
    /// exists, the parsed object is discarded.
    /// </summary>
    void Init(NetRequestNode node)
    {
        FriendDataClass newFriendDataClass = JsonMapper.ToObject<FriendDataClass>(node.netNode.text);
        if (friendData == null)
        {
            friendData = new FriendDataClass();
            friendData.current_page = newFriendDataClass.current_page;
            friendData.total_page = newFriendDataClass.total_page;
            friendData.amount = newFriendDataClass.amount;
            friendData.friends_info = newFriendDataClass.friends_info;
            friendData.friends_apply_info = newFriendDataClass.friends_apply_info;
            friendData.friends_add_info = newFriendDataClass.friends_add_info;
        }
    }
    /// <summary>
    /// Edits only the local list and sends nothing to the server. It removes the first entry with a
    /// matching id and assumes friendData and friends_info are non-null.
    /// </summary>
    public  void  DeleteFriend(int friendPlayerId)
    {
        for (int i = 0; i < friendData.friends_info.Count; i++)
        {
            if (friendData.friends_info[i].id == friendPlayerId)
            {
                friendData.friends_info.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Moves a pending applicant with the given id from friends_apply_info into friends_info. If no
    /// applicant matches, nothing changes.
    /// </summary>
    public  void AddFriend(int friendId)
    {
        foreach (FriendInfo data in friendData.friends_apply_info)
        {
            if (data.id == friendId)
            {
                AddFriend(data);
                // The break right after Remove matters: changing a List during foreach makes the
                // next MoveNext throw InvalidOperationException.
                friendData.friends_apply_info.Remove(data);
                break;
            }
        }
    }
    
    /// <summary>
    /// Adds a new FriendInfo built from the argument, not the argument object itself.
    /// </summary>
    public  void AddFriend(FriendInfo friendInfo)
    {
        FriendInfo data = new FriendInfo(friendInfo);             
        friendData.friends_info.Add(data);
    }
    #endregion

    #region Create Http Request

    /// <summary>
    /// Only builds the node and does not queue or start it; the caller must do that. Its reply
    /// lands in the GetAllFriendsInfo branch, which replaces friendData.
    /// </summary>
    public NetRequestNode CreateGetAllFriendInfoRequestNode()
    {
        string reques = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/friend/GetAllFriendsInfo";
        Hashtable requestHash = new Hashtable();
        requestHash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("GetAllFriendsInfo", (int)netCommandID._Friends_GetAllFriendsInfoRequest, reques, requestHash);
        return node;
    }

    /// <summary>
    /// Every Send method follows the same order: store or attach the callback, build the URL and
    /// hash, create the node, disable full-screen loading, clean the node list, add the node, then
    /// begin the list.
    /// </summary>
    public void SendSecretChat(NGUI_windowBase FatherWindow,FriendManagerDelegate events_OK,string name,int id)
    {
        FirendManagerRequestEvents_OK = events_OK;
        string reques = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/friend/SecretChat";
        Hashtable requestHash = new Hashtable();
        requestHash.Add("friendname", name);
        requestHash.Add("friendid", id);
        requestHash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(FatherWindow, "SecretChat",(int)netCommandID._Friends_SecretChatRequest , reques, requestHash);
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        // Cleaning the list before adding means this node is started alone, not alongside requests
        // left over from earlier calls.
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    public void SendVisit(NGUI_windowBase FatherWindow, FriendManagerDelegate events_OK, string id)
    {
        FirendManagerRequestEvents_OK = events_OK;
        string reques = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/friend/Visit";
        Hashtable requestHash = new Hashtable();
        requestHash.Add("friendid", id);
        requestHash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(FatherWindow, "Visit", (int)netCommandID._Friends_VisitRequest,
            reques, requestHash);
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    /// <summary>
    /// Only the server is asked to delete here. The local friends_info changes only if the caller
    /// also calls DeleteFriend, for example from events_OK.
    /// </summary>
    public void SendDelFriend(NGUI_windowBase FatherWindow, FriendManagerDelegate events_OK, int id)
    {
        FirendManagerRequestEvents_OK = events_OK;
        string reques = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/friend/DelFriend";
        Hashtable requestHash = new Hashtable();
        requestHash.Add("friend_id", id);
        requestHash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(FatherWindow, "DelFriend", (int)netCommandID._Friends_DelFriendRequest,
            reques, requestHash);
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    /// <summary>
    /// 同意或者拒绝好友
    /// </summary>
    /// <param name="FatherWindow"></param>
    /// <param name="id">玩家id</param>
    /// <param name="agreeType">1.同意 2.拒绝</param>
    public void SendAgreeAndRefuse(NGUI_windowBase FatherWindow, FriendManagerDelegate events_OK, int id, Agree_RefuseType agreeType)
    {
        FirendManagerRequestEvents_OK = events_OK;
        // art is set before the request goes out, so it already holds this choice when the reply
        // fires FirendManagerRequestEvents_OK.
        SetAgree_RefuseType(agreeType);
        string reques = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/friend/AgreeAndRefuse";
        Hashtable requestHash = new Hashtable();
        requestHash.Add("friend_id", id);
        requestHash.Add("agree_type", (int)agreeType);
        requestHash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(FatherWindow, "AgreeAndRefuse", (int)netCommandID._Friends_AgreeAndRefuseRequest,
            reques, requestHash);
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    /// <summary>
    /// ids is sent as one string exactly as the caller built it.
    /// </summary>
    public void SendAllAgreeAndRefuse(NGUI_windowBase FatherWindow, FriendManagerDelegate events_OK, Agree_RefuseType agreeType,int agreeTypeid,string ids)
    {
        FirendManagerRequestEvents_OK = events_OK;
        SetAgree_RefuseType(agreeType);
        string reques = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/friend/AllAgreeAndRefuse";
        Hashtable requestHash = new Hashtable();
        requestHash.Add("ids", ids);
        // The server receives agreeTypeid, not agreeType. The enum only updates art, so the two
        // arguments can differ.
        requestHash.Add("agree_type", agreeTypeid);
        requestHash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(FatherWindow, "AllAgreeAndRefuse", (int)netCommandID._Friends_AllAgreeAndRefuseRequest,
            reques, requestHash);
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    /// <summary>
    /// 获取好友列表
    /// </summary>
    /// <param name="events_OK">成功时候的委托</param>
    /// <param name="applyList">0.好友申请列表 1.对应玩家好友列表</param>
    public void SendfriendsList(Action<object> events_OK, ListType applyList)
    {
        // Uses a CreateNetNode overload without a parent window. It does not touch
        // FirendManagerRequestEvents_OK, because the callback rides on the node itself.
        string reques = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/friend/GetList";
        Hashtable requestHash = new Hashtable();
        requestHash.Add("list_type", (int)applyList);
        requestHash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("GetList", (int)netCommandID._Friends_GetListRequest,
            reques, requestHash);
        // The GetList reply branch calls this with a parsed FriendApplyInfo.
        node.onLoadRequestFinish = events_OK;
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();        
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    public void SendSearchUser(NGUI_windowBase FatherWindow,Action<object> OnFinsihEvent, string name)
    {
        string reques = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/friend/SearchUser";
        Hashtable requestHash = new Hashtable();
        requestHash.Add("uname", name);
        requestHash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(FatherWindow, "SearchUser", (int)netCommandID._Friends_SearchUserRequest,
            reques, requestHash);
        // The SearchUser reply branch calls this with a parsed FriendInfo, and only if parsing
        // does not throw.
        node.onLoadRequestFinish = OnFinsihEvent;
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// A local linear scan of friends_info with no network call, despite the Send prefix. It
    /// assumes friendData and its list are non-null.
    /// </summary>
    public bool SendCheckFriendIsExist(int id)
    {
        foreach (FriendInfo data in friendData.friends_info)
        {
            if (data.id == id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Copies the matching friend's fields into a fresh PlayerBaseInfo. It returns null when
    /// friendData or friends_info is null, or when no friend has that id.
    /// </summary>
    public PlayerDataClass.PlayerBaseInfo GetFriendBaseInfo(int playerid)
    {
        PlayerDataClass.PlayerBaseInfo playerInfo = new PlayerDataClass.PlayerBaseInfo();
        if (friendData != null)
        {
           if(this.friendData.friends_info!= null){
            foreach (FriendInfo data in this.friendData.friends_info)
            {
                if (data.id == playerid)
                {
                    playerInfo.player_ID = data.id;
                    playerInfo.head_id = data.head_id;
                    playerInfo.level = data.level;
                    playerInfo.VIP_level = data.vip_level;
                    playerInfo.name = data.name;
                    playerInfo.rank = data.rank;
                    playerInfo.win_rate = data.win_rate;
                    return playerInfo;
                }
            }
           }
        }
        return null;
    }
    
    #endregion
 
    #region Http ResponseEvents

    /// <summary>
    /// Receives every network reply, not only friend ones. Each branch therefore checks both the
    /// command ID and the description string before handling a node.
    /// </summary>
    void ReceiveNetMessageHandle(NetRequestNode node, net_state state)
    {
       
        Debug.LogError("Id:" + node.ID + "  des::" + node.description);        
        if ((int)netCommandID._Friends_SecretChatRequest == node.ID && node.description == "SecretChat")
        {
        
        }
        else if ((int)netCommandID._Friends_VisitRequest == node.ID && node.description == "Visit")
        {
            
        }
        else if ((int)netCommandID._Friends_DelFriendRequest == node.ID && node.description == "DelFriend")
        {            
            // The shared OK callback runs only when CheckNetDataException returns true; otherwise
            // nothing is reported back to the caller.
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
            {
                if (FirendManagerRequestEvents_OK != null)
                {
                    FirendManagerRequestEvents_OK();
                }                
            }
        }
        else if ((int)netCommandID._Friends_AgreeAndRefuseRequest == node.ID && node.description == "AgreeAndRefuse" ||
                  (int)netCommandID._Friends_AllAgreeAndRefuseRequest == node.ID && node.description == "AllAgreeAndRefuse")
        {
             if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
             {
                    if (FirendManagerRequestEvents_OK != null)
                    {
                        FirendManagerRequestEvents_OK();
                    }                 
             }
        }
        else if ((int)netCommandID._Friends_GetListRequest == node.ID && node.description == "GetList")
        {
            // Unlike the other branches, a false check here calls onLoadRequestError with null, so
            // callers can tell the failure apart.
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
            {
                Debug.LogError(node.FormatResultText);
                FriendApplyInfo friendApplyInfo = JsonMapper.ToObject<FriendApplyInfo>(node.FormatResultText);
                if (node.onLoadRequestFinish != null)
                {
                    node.onLoadRequestFinish(friendApplyInfo);
                }
            }
            else
            {
                if (node.onLoadRequestError != null)
                {
                    node.onLoadRequestError(null);
                }
            }
        }
        else if ((int)netCommandID._Friends_GetAllFriendsInfoRequest == node.ID && node.description == "GetAllFriendsInfo")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
            {
                if (friendData == null)
                {
                    friendData = new FriendDataClass();

                }
                // FormatResultText is reshaped by FormatJsonData before mapping. The parsed object
                // then replaces friendData, so the null check above has no lasting effect.
                friendData = JsonMapper.ToObject<FriendDataClass>(UnityUtilty.FormatJsonData(node.FormatResultText, 1));
                if (node.onLoadRequestFinish != null)
                {
                    node.onLoadRequestFinish(friendData);
                }
            }
        }
        else if ((int)netCommandID._Friends_SearchUserRequest == node.ID && node.description == "SearchUser")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
            {
                // Parsing is wrapped so a malformed search reply is only logged; in that case
                // onLoadRequestFinish is never called.
                try { 
                    FriendInfo friendInfo = JsonMapper.ToObject<FriendInfo>(node.FormatResultText);                    
                    if (node.onLoadRequestFinish != null)
                    {
                        Debug.LogError("onLoadRequestFinish............");
                        node.onLoadRequestFinish(friendInfo);
                    }                    
                }        
                catch(Exception e)
                {
                    Debug.LogError(e.Message + "  " +node.FormatResultText);
                }
            }
        }
    }
    #endregion
}
