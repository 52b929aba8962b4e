/*
 * Handles server traffic for two dungeon modes, the world legion dungeons and the stone dungeons.
 * Initialize loads five config tables and registers ReceiveNetMessageHandle with the network
 * manager, and Dispose unregisters it. Each Send or Request method posts a form, with the session
 * cookie, to a server path under a numeric ID and a description. The handler matches a reply on
 * both values, deserializes its JSON, and then opens or refreshes an NGUI window or hands the
 * result to a callback stored on the request node. Some replies start a follow-up request using
 * the scene ID or chapter ID stored through SetsenceID or SetChatperID, so those setters must run
 * before the award requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class FuBenMangaer : IDisposable, ManagerInterface
{
    /// <summary>
    /// World dungeon table; it stays null until Initialize runs, so GetWorldFuBenInfo and
    /// FubenConfig depend on Initialize having been called.
    /// </summary>
    private WorldFuBenConfig fubenconfig;

    /// <summary>
    /// Finish and exploit award table for world dungeons, read through FubenawardConfig,
    /// GetWorldFuBenAwardInfo and GetWorldFuBenFinishAwardDict.
    /// </summary>
    private WorldFuBenAwardConfig fubenawardconfig;
    /// <summary>
    /// Medal award table, read through Medalawardconfig, GetWorldFuBenMedalAwardInfo and
    /// GetWorldFuBenMedalAwardDict.
    /// </summary>
    private WorldFuBenMedalawardConfig medalawardconfig;

    /// <summary>
    /// Scene ID of the current world dungeon, -1 until SetsenceID is called; the 604 branch sends
    /// whatever value is stored here when it asks for fresh award state.
    /// </summary>
    private int senceID = -1;

    #region StoneFuBen

    /// <summary>
    /// Stone dungeon table backing GetStoreFuBenInfoByid and GetStoneFuBenInfoDict; null until
    /// Initialize.
    /// </summary>
    private StoneFuBenConfig storefubenConfig = null;
    /// <summary>
    /// Stone dungeon reward table backing GetStoreFuBenRewardDict; null until Initialize.
    /// </summary>
    private StoneFuBenRewardConfig storefubenRewardConfig = null;
    /// <summary>
    /// Current stone chapter, 0 by default. The 609 and 611 branches read it through GetChatperID
    /// to choose which chapter to request again, so SetChatperID must run before those requests.
    /// </summary>
    private int chatperid;
    #endregion

    public FuBenMangaer()
    {
    }

    /// <summary>
    /// Each table is created and loaded only while its field is null, so a second call keeps the
    /// tables already loaded instead of reading the configs again.
    /// </summary>
    public void Initialize()
    {
        if (fubenconfig == null)
        {
            fubenconfig = new WorldFuBenConfig();
            fubenconfig.LoadConfig();
        }
        if (fubenawardconfig == null)
        {
            fubenawardconfig = new WorldFuBenAwardConfig();
            fubenawardconfig.LoadConfig();
        }
        if (medalawardconfig == null)
        {
            medalawardconfig = new WorldFuBenMedalawardConfig();
            medalawardconfig.LoadConfig();
        }
        if (storefubenConfig == null)
        {
            storefubenConfig = new StoneFuBenConfig();
            storefubenConfig.LoadConfig();
        }
        if (storefubenRewardConfig == null)
        {
            storefubenRewardConfig = new StoneFuBenRewardConfig();
            storefubenRewardConfig.LoadConfig();
        }
        // After this registration every network reply reaches ReceiveNetMessageHandle; the handler
        // itself filters by ID and description.
        GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(new netMessageHandle(ReceiveNetMessageHandle));
    }

    public void Dispose()
    {
        // A new delegate for the same method on this instance compares equal to the one built in
        // Initialize, which lets it identify the registered handler.
        GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(new netMessageHandle(ReceiveNetMessageHandle));
    }

    /// <summary>
    /// Only stored and returned through SetAddCountButtonName and GetAddCountButtonName; nothing
    /// else in this class reads it.
    /// </summary>
    private string AddCountButtonName;
    /// <summary>
    /// Dispatches on both netNode.ID and netNode.description, which must equal the values the
    /// matching Send method gave CreateNetNode. For example, 603 and 611 share the description
    /// "Reward", so the ID alone separates them. Replies matching no branch are ignored. Each
    /// branch acts only when CheckNetDataException accepts the node.
    /// </summary>
    private void ReceiveNetMessageHandle(NetRequestNode netNode, net_state state)
    {
        // Reply to SendFuBenChooseUIData: the summary is parsed from FormatResultText and shown in
        // a newly opened FuBenChooseWindow.
        if (netNode.ID == 601 && netNode.description == "FubenInfo")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                FuBenDataClass.FubenSimpleInfo info = JsonMapper.ToObject<FuBenDataClass.FubenSimpleInfo>(netNode.FormatResultText);
                FuBenChooseWindow mwindow = GameManager.GetInstance().NGUIManager.OpenWindow<FuBenChooseWindow>("FuBenChooseWindow");
                mwindow.InitWindow(info);
            }
        }
        else if (netNode.ID == 602 && netNode.description == "SceneInfo")
        {
            // Logs the raw response text before validation, so it appears even when the check
            // below rejects the node.
            Debug.LogError("netNode----------" + netNode.netNode.text);
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                // The callback runs inside the try, so an exception from it is caught and logged
                // here, just like a JSON parse failure.
                try
                {
                    PVZ_DungeonMapMSG info = JsonMapper.ToObject<PVZ_DungeonMapMSG>(netNode.FormatResultText);

                    if (netNode.onLoadRequestFinish != null)
                    {
                        netNode.onLoadRequestFinish(info);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("exception:::" + e.Message);
                }

            }
            else
            {
                Debug.LogError("=============");
            }
        }
        else if (netNode.ID == 603 && netNode.description == "Reward")
        {
            // Reply to SendGetAwardState: it opens the award window and fills it from the parsed
            // GetAwardState plus the progress bar value of the dungeon map window.
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                GameObject window = GameManager.GetInstance().NGUIManager.OpenWindow("PVZ_window_dungeonAward");
                // GameObject.Find only returns active objects, so this branch expects
                // PVZ_window_dungeons with a FuBenWorldWindow component to be open when the reply
                // arrives.
                GameObject dungeonMapline = GameObject.Find("PVZ_window_dungeons");
                window.GetComponent<PVZ_window_dungeonAward>().Progressbarvalue =
                    dungeonMapline.GetComponent<FuBenWorldWindow>().Progressbarvalue;
                window.GetComponent<PVZ_window_dungeonAward>().AwardState = JsonMapper.ToObject<GetAwardState>(netNode.FormatResultText);
                // InitAllData runs last, after both Progressbarvalue and AwardState are set, so it
                // reads the values from this reply.
                window.GetComponent<PVZ_window_dungeonAward>().InitAllData();
            }
        }
        else if (netNode.ID == 604 && netNode.description == "Award")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                // Reply to SendGetAward: it works on the award window that is already open, found
                // by name, rather than opening a new one.
                PVZ_window_dungeonAward window = GameObject.Find("PVZ_window_dungeonAward").GetComponent<PVZ_window_dungeonAward>();

                // 把按钮设置为不可用
                window.GetAwardButton.GetComponent<BoxCollider>().enabled = false;
                // The gray sprite together with the collider disabled above shows the award button
                // as used and stops further clicks.
                window.GetAwardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "GrayButton";
                window.GetAwardButton.GetComponentInChildren<UISlicedSprite>().color = Color.white;

                // Asks again for the award state of the stored scene; when that 603 reply arrives,
                // its branch sets the new AwardState on the award window and calls InitAllData.
                SendGetAwardState(GameManager.GetInstance().FuBenManager.GetsenceID());

                window.InitAllData();
            }
        }
        else if (netNode.ID == 605 && netNode.description == "OpenCave")
        {
            // Reply to SendOpenGuanQia: success calls only the finish callback, with null, because
            // the reply carries no data this branch uses.
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(null);
                }
            }
        }

        
        #region 石头副本
        else if (netNode.ID == 606 && netNode.description == "ChapInfo")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                // Reply to SendStoneFuBenSenceInfo: the chapter list is parsed, shown in
                // WindowStoneDungeons, and kept on FuBenCtrl.Sencedata for later use.
                StoneDungeonChapInfoClass info = JsonMapper.ToObject<StoneDungeonChapInfoClass>(netNode.FormatResultText);

                WindowStoneDungeons mwindow = GameManager.GetInstance().NGUIManager.OpenWindow<WindowStoneDungeons>("WindowStoneDungeons");
                mwindow.InitStoneFuBenSenceData(info);
                MainWindowControl mp = (MainWindowControl)GameManager.GetInstance().UIControlManager.GetControl("MainWindowControl");
                // The main window is closed each time the chapter window opens from this reply.
                mp.CloseWindow();

                FuBenCtrl fc = (FuBenCtrl)GameManager.GetInstance().UIControlManager.GetControl("FuBenCtrl");
                fc.Sencedata = info;

                // 当是从关卡界面过来时要把关卡界面隐藏
                if (fc.storefubenwin != null)
                {
                    // storefubenwin is set only when the player came from the stage window, and
                    // that window is hidden behind the chapter list.
                    fc.storefubenwin.HideWindow(true);
                }

                // 控制是否隐藏科技界面
                TalentWindowControl talentCtrl = (TalentWindowControl)GameManager.GetInstance().UIControlManager.GetControl("TalentWindowControl");
                // IsFormTalentWin is cleared before the talent window is hidden, so the next
                // chapter reply leaves PlantGeniusWindow alone unless the flag is set again.
                if (talentCtrl.IsFormTalentWin)
                {
                    talentCtrl.IsFormTalentWin = false;
                    GameObject tWindow = GameObject.Find("PlantGeniusWindow");
                    tWindow.GetComponent<TalentWindow>().HideWindow(true);
                }
            }
        }

        else if (netNode.ID == 607 && netNode.description == "CaveInfo")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                // Reply to SendStoreFuBenCaveInfo, with the stage data of one chapter.
                StoreFuBenCaveInfo cinfo = JsonMapper.ToObject<StoreFuBenCaveInfo>(netNode.FormatResultText);

                FuBenCtrl fc = (FuBenCtrl)GameManager.GetInstance().UIControlManager.GetControl("FuBenCtrl");

                // 如果是因为要开启下一关传这个参数，就调用回调
                if (netNode.onLoadRequestFinish != null)
                {
                    // When a callback is attached, as when the caller is opening the next stage,
                    // it gets the data and the branch returns early. In that case no window opens
                    // and the main window stays as it is.
                    netNode.onLoadRequestFinish(cinfo);
                    return;
                }
                else
                {
                    // With no callback, as in the 609 follow-up, the stage window opens and the
                    // main window is closed below.
                    fc.OpenStoreFuBenCaveWindow(cinfo);
                }

                // 控制关闭弱小弹出的窗口
                MainWindowControl mp = (MainWindowControl)GameManager.GetInstance().UIControlManager.GetControl("MainWindowControl");
                mp.CloseWindow();
            }
        }

        else if (netNode.ID == 608 && netNode.description == "RewardInfo")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                List<int> infoid = new List<int>();

                // Parses the raw response text, not FormatResultText as the other branches do,
                // then passes the reward list and star count to the stone award window.
                FuBenRewardInfo cinfo = JsonMapper.ToObject<FuBenRewardInfo>(netNode.netNode.text);
                FuBenCtrl fc = (FuBenCtrl)GameManager.GetInstance().UIControlManager.GetControl("FuBenCtrl");
                fc.OpenStoreFuBenAwardWindow(cinfo.info, cinfo.star_num);
                
            }
        }

        else if (netNode.ID == 609 && netNode.description == "ThrougAward")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                // After a first-clear reward is claimed, the stage info of the stored chapter is
                // requested with a null callback, so the 607 branch reopens the stage window with
                // the updated data.
                SendStoreFuBenCaveInfo(GameManager.GetInstance().FuBenManager.GetChatperID(), null);
            }
        }

        else if (netNode.ID == 610 &&
            netNode.description == "BuyCount")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
            }
        }

        else if (netNode.ID == 611 && netNode.description == "Reward")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                // After a stone reward is claimed, the chapter's reward info is requested again,
                // and the 608 branch reopens the award window with it.
                SendStoreFuBenAward(GameManager.GetInstance().FuBenManager.GetChatperID());
            }
        }

        // 获取星级排行榜数据
        else if (netNode.ID == 612 && netNode.description == "RequestStarClassRank")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                // Reply to RequestStoneStarClassRank: the parsed star ranking goes to the caller's
                // callback, with no window opened here.
                StoneDungeonsXingRank cinfo = JsonMapper.ToObject<StoneDungeonsXingRank>(netNode.FormatResultText);
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(cinfo);
                }
            }
        }
        #endregion

        // 获取世界军团的排行根数据
        else if (netNode.ID == 620 && netNode.description == "WorldRank")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                // Unlike the other branches, the world rank reply is passed to the callback as the
                // raw response string, unparsed; SendWorldRank's callback forwards it to
                // OpenWorldRankWindow.
                Debug.LogError("根数据:::" + netNode.netNode.text);
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(netNode.netNode.text);
                }
            }
        }

        // 世界军团增加次数
        else if (netNode.ID == 621 && netNode.description == "AddCount")
        {
            // count stays 0 when the response has no acc field or acc is neither a string nor a
            // number, and 0 is still passed to the callback.
            int count = 0;
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                Debug.LogError(netNode.netNode.text);
                if (netNode.JsonData.ContainsKey("acc"))
                {
                    if (netNode.JsonData["acc"].Type == JSONValueType.String)
                    {
                        // A string value has its quote characters stripped before conversion, so a
                        // text of "\"3\"" becomes "3" and then 3. Any other non-numeric text makes
                        // Convert.ToInt32 throw.
                        count = Convert.ToInt32(netNode.JsonData["acc"].Str.Replace("\"", string.Empty));
                    }
                    else if (netNode.JsonData["acc"].Type == JSONValueType.Number)
                    {
                        // A numeric value is cast to int, which truncates any fraction: 4.0 gives
                        // 4 and 4.9 gives 4.
                        count = (int)netNode.JsonData["acc"].Number;
                    }
                }

                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(count);
                }
            }
        }
    }

    #region get/set

    /// <summary>
    /// Read-only access to the medal table; the setter is private and has an empty body, so
    /// assignment has no effect.
    /// </summary>
    public WorldFuBenMedalawardConfig Medalawardconfig
    {
        get { return medalawardconfig;}
        private set {  }
    }

    public WorldFuBenConfig FubenConfig
    {
        get { return fubenconfig; }
        private set {  }
    }

    public WorldFuBenAwardConfig FubenawardConfig
    {
        get { return fubenawardconfig; }
        private set {  }
    }

    /// <summary>
    /// Returns the scene ID stored by SetsenceID, or -1 if it was never set.
    /// </summary>
    public int GetsenceID()
    {
        return senceID;
    }

    /// <summary>
    /// Must be called before SendGetAward, because the 604 reply branch uses this value for its
    /// follow-up SendGetAwardState.
    /// </summary>
    public void SetsenceID(int id)
    {
        senceID = id;
    }

    /// <summary>
    /// Award kinds with explicit values 0 and 1; SendGetAward itself takes a plain int type.
    /// </summary>
    public enum AwardType
    {
        integral = 0,
        medal = 1
    }
    #endregion

    // 发送请求购买世界军团BOSS次数
    public void AddWorldFuBenBossChallengeCount(int cid, int num,Action<object> OnBuyingSuceed)
    {
        // Every request method below follows this pattern: build the URL from ServerPath, put the
        // parameters and the session cookie in a Hashtable, create a node whose description and ID
        // match a branch in ReceiveNetMessageHandle, clear the node list, turn off the full-screen
        // loading flag, queue the node and start the list.
        string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/fuben/AddCount";
        Hashtable ht = new Hashtable();
        ht.Add("cid", cid);
        ht.Add("num", num);
        Debug.LogError("url::" + path);
        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer = GameManager.GetInstance().NetWorkManager.CreateNetNode("AddCount", 621, path, ht);
        // The callback receives the purchased count parsed from acc by the 621 branch, as a boxed
        // int.
        toServer.onLoadRequestFinish = OnBuyingSuceed;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();

    }
    
    #region 世界军团协议
    #region 发送副本UI数据信息
    /// <summary>
    /// Takes no parameters beyond the cookie; the 601 branch opens FuBenChooseWindow with the
    /// reply.
    /// </summary>
    public void SendFuBenChooseUIData()
    {
        string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/fuben/FubenInfo";
        Hashtable ht = new Hashtable();

        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer = GameManager.GetInstance().NetWorkManager.CreateNetNode("FubenInfo", 601, path, ht);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    #endregion

    #region 发送场景信息

    /// <summary>
    /// The callback receives the parsed PVZ_DungeonMapMSG from the 602 branch; any exception it
    /// throws is caught and logged there.
    /// </summary>
    public void SendFuBenWorldInfo(int senceid, Action<object> OnGetWorldCopyDataScuess)
    {
        string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/fuben/SceneInfo";
        Hashtable ht = new Hashtable();

        ht.Add("id", senceid);
        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer = GameManager.GetInstance().NetWorkManager.CreateNetNode("SceneInfo", 602, path, ht);
        toServer.onLoadRequestFinish = OnGetWorldCopyDataScuess;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    #endregion

    #region 获取每个区域的获取次数和需要进度条的长度

    /// <summary>
    /// Sends the scene as id; the 603 reply opens the award window, which requires
    /// PVZ_window_dungeons to be active.
    /// </summary>
    public void SendGetAwardState(int senceid)
    {
        string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/fuben/Reward";
        Hashtable ht = new Hashtable();

        ht.Add("id", senceid);
        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer = GameManager.GetInstance().NetWorkManager.CreateNetNode("Reward", 603, path, ht);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    #endregion

    #region 获取世界军团副本奖励

    /// <summary>
    /// Sends type and the scene as scene; on success the 604 branch grays the award button and
    /// requests the award state again using the stored senceID, not this argument.
    /// </summary>
    public void SendGetAward(int type, int senceid)
    {
        string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/fuben/Award";
        Hashtable ht = new Hashtable();

        ht.Add("type", type);
        ht.Add("scene", senceid);
        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer = GameManager.GetInstance().NetWorkManager.CreateNetNode("Award", 604, path, ht);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    #endregion

    #region 尝试开启世界军团副本关卡

    /// <summary>
    /// Both callbacks are stored on the node. The 605 branch calls only the finish callback, with
    /// null, on success.
    /// </summary>
    public void SendOpenGuanQia(int guanqiaID ,Action<object> OnOpenGuanQiaFinish,Action<object> OnOpenGuanQiaFail)
    {
        string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/fuben/OpenCave";
        Hashtable ht = new Hashtable();

        ht.Add("cid", guanqiaID);
        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer = GameManager.GetInstance().NetWorkManager.CreateNetNode("OpenCave", 605, path, ht);
        toServer.onLoadRequestFinish = OnOpenGuanQiaFinish;
        toServer.onLoadRequestError = OnOpenGuanQiaFail;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    private bool CheckIsNeedOpenWindow()
    {
        bool isNeedOpen = false;
        if (GameObject.Find("PVZ_window_dungeons"))
        {
            if (GameObject.Find("PVZ_window_dungeons").activeInHierarchy)
            {
                isNeedOpen = false;
            }
        }
        else
        {
            isNeedOpen = true;
        }
        return isNeedOpen;
    }
    #endregion

    #endregion

    #region 世界军团副本信息相关
    /// <summary>
    /// Looks up a world dungeon row by id in the table loaded by Initialize.
    /// </summary>
    public WorldFuBenInfo GetWorldFuBenInfo(int id)
    {
        return fubenconfig.GetWorldFuBenInfoById(id);
    }

    /// <summary>
    /// Looks up the finish award entry with this id in the world award table.
    /// </summary>
    public FinishAward GetWorldFuBenAwardInfo(int id)
    {
        return fubenawardconfig.GetFinishAndExploitAwardInfoById(id);
    }

    public Dictionary<int, FinishAward> GetWorldFuBenFinishAwardDict()
    {
        return fubenawardconfig.GetWorldFuBenFinishAwardDict();
    }

    /// <summary>
    /// Looks up the medal award entry with this id in the medal award table.
    /// </summary>
    public FinishAward GetWorldFuBenMedalAwardInfo(int id)
    {
        return medalawardconfig.GetMedalAwardInfoById(id);
    }

    public Dictionary<int, FinishAward> GetWorldFuBenMedalAwardDict()
    {
        return medalawardconfig.GetWorldFuBenMedalAwardDict();
    }

    #endregion

    #region 石头副本协议

    /// <summary>
    /// Returns the chapter stored by SetChatperID, or 0 if it was never set.
    /// </summary>
    public int GetChatperID()
    {
        return chatperid;
    }

    /// <summary>
    /// Must be called before SendStoreFuBenFirstAward and SendStoreFuBenGetAward, whose replies
    /// trigger follow-up requests for this chapter.
    /// </summary>
    public void SetChatperID(int id)
    {
        chatperid = id;
    }

    public string GetAddCountButtonName()
    {
        return AddCountButtonName;
    }

    public void SetAddCountButtonName(string buttonname)
    {
        AddCountButtonName = buttonname;
    }

    /// <summary>
    /// Reply branch 606 opens WindowStoneDungeons, closes the main window, and hides the stage and
    /// talent windows if they are showing.
    /// </summary>
    public void SendStoneFuBenSenceInfo()
    {
        string path = GameManager.GetInstance().NetWorkManager.ServerPath +
                      "/pvz/index.php/store/ChapInfo";
        Hashtable ht = new Hashtable();

        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer =
            GameManager.GetInstance().NetWorkManager.CreateNetNode("ChapInfo",
                                                                   606, path, ht);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// With a null callback the 607 reply opens the stage window and closes the main window; with a
    /// callback, the callback gets the StoreFuBenCaveInfo instead and no window changes.
    /// </summary>
    public void SendStoreFuBenCaveInfo(int chatperid, Action<object> Onsueessed)
    {
        string path = GameManager.GetInstance().NetWorkManager.ServerPath +
                      "/pvz/index.php/store/CaveInfo";
        Hashtable ht = new Hashtable();

        ht.Add("cid", chatperid);
        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer =
            GameManager.GetInstance().NetWorkManager.CreateNetNode("CaveInfo",
                                                                   607, path, ht);
        toServer.onLoadRequestFinish = Onsueessed;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// Sends the chapter as cid; the 608 reply opens the stone award window with its reward list
    /// and star count.
    /// </summary>
    public void SendStoreFuBenAward(int chatperID)
    {
        string path = GameManager.GetInstance().NetWorkManager.ServerPath +
                      "/pvz/index.php/store/RewardInfo";
        Hashtable ht = new Hashtable();

        ht.Add("cid", chatperID);
        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer =
             GameManager.GetInstance().NetWorkManager.CreateNetNode("RewardInfo",
                                                                    608, path, ht);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// Takes a stage ID as cid, but the 609 follow-up reloads stage info for the chapter stored by
    /// SetChatperID.
    /// </summary>
    public void SendStoreFuBenFirstAward(int caveID)
    {
        string path = GameManager.GetInstance().NetWorkManager.ServerPath +
                      "/pvz/index.php/store/ThrougAward";
        Hashtable ht = new Hashtable();

        ht.Add("cid", caveID);
        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer =
             GameManager.GetInstance().NetWorkManager.CreateNetNode("ThrougAward",
                                                                    609, path, ht);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();

    }

    /// <summary>
    /// Sends the number of purchases as num, under ID 610 and description BuyCount.
    /// </summary>
    public void SendStoreFuBenAddCount(int buynum)
    {
        string path = GameManager.GetInstance().NetWorkManager.ServerPath +
                      "/pvz/index.php/store/BuyCount";
        Hashtable ht = new Hashtable();

        ht.Add("num", buynum);
        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer =
           GameManager.GetInstance().NetWorkManager.CreateNetNode("BuyCount",
                                                                  610, path, ht);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    // 请求星级排行榜数据
    public void RequestStoneStarClassRank(int chapterId , Action<object> onGetStoneStarClassRankData)
    {
        // Sends the chapter as cid to the CidRank path under ID 612; the 612 branch passes the
        // parsed StoneDungeonsXingRank to the given callback.
        string path = GameManager.GetInstance().NetWorkManager.ServerPath +
                      "/pvz/index.php/store/CidRank";
        Hashtable ht = new Hashtable();

        ht.Add("cid", chapterId);
        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        NetRequestNode toServer =
            GameManager.GetInstance().NetWorkManager.CreateNetNode(
                "RequestStarClassRank",
                612, path, ht);
        toServer.onLoadRequestFinish = onGetStoneStarClassRankData;
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    public void SendStoreFuBenGetAward(int chatperid)
    {
        // Sends the chapter as cid under ID 611 and description Reward; the ID is what keeps this
        // reply apart from the world dungeon 603 reply.
        string path = GameManager.GetInstance().NetWorkManager.ServerPath +
                      "/pvz/index.php/store/Reward";
        Hashtable ht = new Hashtable();

        ht.Add("cid", chatperid);
        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer =
             GameManager.GetInstance().NetWorkManager.CreateNetNode("Reward",
                                                                    611, path, ht);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// Looks up a stone dungeon row by id in the stone table loaded by Initialize.
    /// </summary>
    public StoneFuBenInfo GetStoreFuBenInfoByid(int id)
    {
        return storefubenConfig.GetWorldFuBenInfoById(id);
    }

    public Dictionary<int, StoneFuBenInfo> GetStoneFuBenInfoDict()
    {
        return storefubenConfig.GetStoneFuBenInfoDict();
    }

    public Dictionary<int, StoreFuBenRewardInfo> GetStoreFuBenRewardDict()
    {
        return storefubenRewardConfig.GetStoreFuBenRewardDict();
    }

    #endregion

    // 请求世界军团排行榜数据
    public void SendWorldRank(int type, int scene)
    {
        // Sends type and scene; the callback set below keeps type for the rank window, because the
        // 620 branch passes on only the raw response text.
        string path = GameManager.GetInstance().NetWorkManager.ServerPath +
                      "/pvz/index.php/fuben/Rank";
        Hashtable ht = new Hashtable();
        ht.Add("type", type);
        ht.Add("scene", scene);
        ht.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode toServer =
          GameManager.GetInstance().NetWorkManager.CreateNetNode("WorldRank",
                                                                 620, path, ht);
        // 当请求完成之后打开中间排行榜的请求
        toServer.onLoadRequestFinish = (obj) =>
        {
            // Runs when the 620 branch accepts the reply; obj is the unparsed response string, and
            // type is the value captured from this call.
            FuBenCtrl fc = (FuBenCtrl)GameManager.GetInstance().UIControlManager.GetControl("FuBenCtrl");
            fc.OpenWorldRankWindow(obj, type);
        };
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(toServer);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
}
