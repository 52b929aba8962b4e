/*
 * Drives the garden screen. It fetches a garden's data from the server, opens and fills the
 * garden, title and friend-list windows, and sends the garden actions (place, water, recall,
 * reward) as requests. Every request goes through NetRequestInGarden, which tags it with a numeric
 * ID. EventNetMessage later routes the reply by that ID to CommonNetDataHandel, which parses the
 * JSON into the matching type and calls the callback stored on the node. The player's used water
 * count is kept in MyGardenWaterTimes, and the title window is told the remaining count when it
 * changes. The garden and friend-box windows are opened once and only hidden on close, so later
 * visits reuse them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 花园窗口控制类
/// </summary>
public class GardenWindowControl : ControlBase {
	private  GardenWindow gardenWin;
	private  GardenVipInfoConfig gardenVipInfoConfig;
	/// <summary>
	/// Count of water uses already spent in the player's own garden. -1 means not loaded yet, and
	/// Dispose restores it.
	/// </summary>
	private int mygardenWaterTimes = -1;
    private FriendBoxWindow friendBoxWin;
    private FriendTitleWindow friendTitleWindow;
    private TitleWindow titleWin;
	public int MyGardenWaterTimes{
		get{
			return mygardenWaterTimes;
		}set{
			// Only a real change notifies the title window, and only once OpenPlayerTitleWindow
			// has set titleWin and the event. It passes the remaining uses: with MaxWaterTimes 10
			// for the player's level and a new value of 3, the title shows 7. On the first
			// OpenGarden this runs before titleWin exists, so that first value reaches the title
			// through OpenTitleWindowInCondition instead.
			if(mygardenWaterTimes!=value){
				mygardenWaterTimes = value;
				if(OnGardenWaterTimesChangeEvent!=null && titleWin!=null){
					OnGardenWaterTimesChangeEvent(GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(GameManager.GetInstance().PlayerManager.playerInfo.level).MaxWaterTimes - mygardenWaterTimes);
				}
			}
		}
	}
	
	/// <summary>
	/// Bound to the title window's OnChallengeTimesChangeEvent each time the own garden's title bar
	/// is opened.
	/// </summary>
	private System.Action<int> OnGardenWaterTimesChangeEvent;

	public Dictionary<int,GardenVipInfo> GetAllGardenVipInfo()
	{
		return gardenVipInfoConfig.GetAllGardenVipInfo();
	}

	protected override void Init()
	{
		base.Init();
		// The VIP config is loaded once here and kept until Dispose.
		if(gardenVipInfoConfig == null)
		{
			gardenVipInfoConfig = new  GardenVipInfoConfig();
			gardenVipInfoConfig.LoadConfig();
		}
	}

	/// <summary>
	/// Returns null when Init has not yet created the config.
	/// </summary>
	public GardenVipInfo GetGardenVipInfo(int gardenLevel)
	{
		if(gardenVipInfoConfig != null)
		{
			return gardenVipInfoConfig.GetGardenVipInfoByLevel(gardenLevel);
		}
		return null;
	}
	
	public override string GetControlName ()
	{
		return typeof(GardenWindowControl).ToString();
	}

	public GardenPlantTemplate CreatePlantTemplate()
	{
		return gardenWin.CreatePlantTemplate();	
	}
	
	public override void OpenWindow ()
	{
		base.OpenWindow ();
        // Opening the control shows the player's own garden. The main window is closed only after
        // the garden data has arrived, inside the success callback.
        OpenGarden(GameManager.GetInstance().PlayerManager.playerInfo.player_ID, delegate() 
        {
            MainWindowControl mainWinCon = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
            mainWinCon.CloseWindow();
        }) ;
		
    }

    /// <summary>
    /// For the own garden, opens the player's title bar with the remaining water uses, hooks its
    /// change event and hides any friend title bar. For another player's garden, shows a friend
    /// title bar built from the garden owner's fields and closes the player's title bar, so only
    /// one of the two is visible.
    /// </summary>
    private void OpenPlayerTitleWindow(GardenIndex gardenData, int waterTimes)
    {
        if (gardenData.gid == GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
        {
            TitleWindowControl titleWinCon = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
            UserGradeInfo userInfo = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(GameManager.GetInstance().PlayerManager.playerInfo.level);
            titleWin = titleWinCon.OpenTitleWindowInCondition(ChallengeTimesType.Garden, userInfo.MaxWaterTimes - waterTimes, null);
            OnGardenWaterTimesChangeEvent = titleWin.OnChallengeTimesChangeEvent;
            if (friendTitleWindow != null)
            {
                friendTitleWindow.HideWindow(true);
            }
        }
        else
        {
            friendTitleWindow = GameManager.GetInstance().NGUIManager.OpenWindow<FriendTitleWindow>("FriendTitleWindow");
            if (friendTitleWindow != null)
            {
                FriendInfo user = new FriendInfo();
                user.id = gardenData.gid;
                user.name = gardenData.nickname;
                user.level = gardenData.grade;
                user.head_id = gardenData.f_id;
                user.vip_level = gardenData.vipgrade;
                user.vip_end_time = gardenData.vip_etime;
                friendTitleWindow.InitFriendTitleWindow(user, gardenData.water_num);
            }
            GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>().CloseWindow();
        }
    }

    private bool isInOwnGarden = false;
    public bool IsInMyOwnGarden()
    {
        return isInOwnGarden;
    }

	public void OpenGarden(int playerId,System.Action onFinishOpenGarden)
	{
        // Everything below runs in the success callback of request 300. No error handler is
        // passed, so on a failed check none of this runs.
        GetGatdenData(playerId, delegate(object data)
        {
            // The caller's callback runs first, before the garden window is created or filled.
            if (onFinishOpenGarden != null)
            {
                onFinishOpenGarden();
            }
            if (gardenWin == null)
            {
                // Created on the first visit and reused when moving between gardens.
                gardenWin = GameManager.GetInstance().NGUIManager.OpenWindow<GardenWindow>("GardenWindow");
            }
            GardenIndex codeInfo = data as GardenIndex;
            if (GameManager.GetInstance().PlayerManager.playerInfo.player_ID == playerId)
            {
                isInOwnGarden = true;
                // Only the own garden updates the stored water count. A friend's water_num goes to
                // the friend title bar instead.
                MyGardenWaterTimes = codeInfo.water_num;
            }
            else
            {
                isInOwnGarden = false;
            }
            gardenWin.InitGardenWindow(this, codeInfo);
            OpenPlayerTitleWindow(codeInfo, codeInfo.water_num);
            // The friend list is opened once. Its buttons open the chosen friend's garden.
            if (friendBoxWin == null)
            {
                OpenFriendBoxWindow();
            }
		}, null);
	}

	public void RequestPutOrgInGardenCell(int gardenId,int oid, int posX, int posY,System.Action<object> onGetGardenDataComplete, System.Action<object> onGetDataFail)
	{
		System.Collections.Hashtable hash = new System.Collections.Hashtable();
		hash.Add("gid", gardenId);//房间号
		hash.Add("oid", oid);//植物的唯一编号
		hash.Add("x", posX);//位置坐标X
		hash.Add("y", posY);//位置坐标Y
		// Request 303. The reply reaches onGetGardenDataComplete as a GardenOrgInfo.
		NetRequestInGarden("Add","Garden_AddOrgInGarden",hash,303,onGetGardenDataComplete,onGetDataFail);
	}
	
	protected override void EventNetMessage (NetRequestNode netNode, net_state state)
	{
		base.EventNetMessage (netNode, state);
		// Replies are matched by the ID given in NetRequestInGarden: 300 Index, 301 Watering, 302
		// RemoveOrg, 303 Add, 304 OrgsHome, 305 Reward, 306 Award, 307 OrgsAllHome. Other IDs get
		// no handling here.
		switch(netNode.ID)
		{
		case 300:
			CommonNetDataHandel<GardenIndex>(netNode);
			break;
		case 301:
			CommonNetDataHandel<GardenWatering>(netNode);
			break;
		case 302:
			CommonNetDataHandel<GardenRemoveOrg>(netNode);
			break;
		case 303:
			CommonNetDataHandel<GardenOrgInfo>(netNode);
			break;
		case 304:
			CommonNetDataHandel<GardenOneKeyGoHome>(netNode);
			break;
		case 305:
			Debug.LogError(netNode.netNode.text);
			CommonNetDataHandel<GardenReward>(netNode);
			break;
        case 306:
            // The award reply is not parsed. Its callback gets the NetRequestNode itself.
            CommonNetDataHandel(netNode);
            break;
        case 307:
            CommonNetDataHandel<GardenOneKeyGoHome>(netNode);
            break;
		}
	}

	/// <summary>
	/// Untyped variant: on success the finish callback receives the raw node, and on a failed check
	/// the error callback gets null.
	/// </summary>
	private void CommonNetDataHandel(NetRequestNode netNode)
	{
		if(GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
		{
			if(netNode.onLoadRequestFinish != null)
			{
				netNode.onLoadRequestFinish(netNode);
			}
		}else
		{
			if(netNode.onLoadRequestError!=null)
			{
				netNode.onLoadRequestError(null);
			}
		}
	}

	private void CommonNetDataHandel<T>(NetRequestNode netNode)
	{
		if(GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
		{
			try
			{
				// A parse failure is only logged. Neither the finish nor the error callback is
				// called, so the caller gets no answer.
				T codeInfo = JsonMapper.ToObject<T>(netNode.FormatResultText);
				if(netNode.onLoadRequestFinish != null)
				{
					netNode.onLoadRequestFinish(codeInfo);//编号300是获取花园信息，305是获取花园奖励信息
				}
			}catch(System.Exception e)
			{
                Debug.LogError(e.Message + "  mess::" +  netNode.FormatResultText);
			}
		}else
		{
			// Most callers here pass no error callback, in which case a failed check reports
			// nothing.
			if(netNode.onLoadRequestError!=null)
			{
				netNode.onLoadRequestError(null);
			}
		}
	}

	public void OpenMainWindow()
	{
		MainWindowControl mainWin = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
		mainWin.OpenWindow();
	}

	public override void CloseWindow ()
	{
		base.CloseWindow ();
		// Closing also closes the title bar control. The garden, friend-list and friend-title
		// windows are only hidden, so their references stay set for the next OpenGarden.
		TitleWindowControl titleWin = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
		titleWin.CloseWindow();
		
		if(gardenWin != null)
		{
			gardenWin.HideWindow(true);
		}
		
		if(friendBoxWin != null)
		{
			friendBoxWin.HideWindow(true);
		}
        if (friendTitleWindow != null)
        {
            friendTitleWindow.HideWindow(true);
        }
	}

	private void OpenFriendBoxWindow()
	{
		friendBoxWin = GameManager.GetInstance().NGUIManager.OpenWindow<FriendBoxWindow>("FriendBoxWindow");;
		friendBoxWin.InitFriendBoxWindow(FriendBoxWindow.FriendBoxWindowUseCondition.InGarden, delegate(FriendBoxButton friendBoxbutton) {
			OpenGarden(friendBoxbutton.friendInfo.id,null);
		},null);
	}

	/// <summary>
	/// Finds the scene object named Plant_Garden and hands the data to its GardenPrivateContent.
	/// The object must exist, since Find returns null otherwise.
	/// </summary>
	public void GetGardenData(GardenIndex gardenIndex)
	{
		Debug.LogError("获取信息！GetGardenDataCon");
		GardenPrivateContent garden = GameObject.Find("Plant_Garden").GetComponent<GardenPrivateContent>();
        garden.initPrivate(gardenIndex);
	}

	public void GetGatdenData(int gid,System.Action<object> onGetGardenDataComplete, System.Action<object> onGetDataFail)
	{
		System.Collections.Hashtable hash = new System.Collections.Hashtable();
		hash.Add("gid", gid);//房间号
		// Request 300. The reply arrives as a GardenIndex.
		NetRequestInGarden("Index","Garden_GetGardenData",hash,300,onGetGardenDataComplete,onGetDataFail);
	}


	private void NetRequestInGarden(string interfaceName,string des, System.Collections.Hashtable hash, int id, System.Action<object> onGetGardenDataComplete, System.Action<object> onGetDataFail)
	{
		// Builds the endpoint from the server path plus the interface name, for example ServerPath
		// + /pvz/index.php/garden/Watering. The session cookie is added to the caller's hash, so a
		// hash serves one request: Hashtable.Add throws on the duplicate key. The node list is
		// cleaned before the node is created, and the callbacks are attached before
		// BeginNetNodeList is called.
		string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/garden/" + interfaceName;
		hash.Add("pvz_ios_cookie",GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		NetRequestNode fullMatch = GameManager.GetInstance().NetWorkManager.CreateNetNode(des,id,url,hash);
		fullMatch.onLoadRequestFinish = onGetGardenDataComplete;
		fullMatch.onLoadRequestError = onGetDataFail;
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}

	public void RequestGetGardenAward(System.Action<object> onGetAwardFinish)
	{
		System.Collections.Hashtable hash = new System.Collections.Hashtable();
        // Request 306 sends only the cookie. Its callback gets the raw node, not a parsed type.
        NetRequestInGarden("Award", "Garden_GetGardenAward", hash, 306, onGetAwardFinish, null);
	}

	public void OpenGardenRewardWindow(int gardenLevel)
	{
		// The reward window opens only after request 305 answers. It gets the parsed GardenReward
		// and the garden level passed in.
		RequestGetGardenRewardData(delegate(object obj) {
			Debug.LogError("data..............");
			GardenRewardWindow gardenReward = GameManager.GetInstance().NGUIManager.OpenWindow<GardenRewardWindow>("GardenRewardWindow");
			gardenReward.InitGardenRewardWindow(obj as GardenReward,gardenLevel);
		});
	}

	public void RequestGetGardenRewardData(System.Action<object> onGetGardenRewardInfo)
	{
		
		System.Collections.Hashtable hash = new System.Collections.Hashtable();
		NetRequestInGarden("Reward","Garden_RewardInfo",hash,305,onGetGardenRewardInfo,null);
	}

	public void RequestCallBackAllMyOrgInGarden(System.Action<object> OnCallBackAllOrgScuess)
	{
		System.Collections.Hashtable hash = new System.Collections.Hashtable();
		// Request 304 sends only the cookie. The reply is a GardenOneKeyGoHome.
		NetRequestInGarden("OrgsHome","Garden_CallBackAllOrg",hash,304,OnCallBackAllOrgScuess,null);
	}

    public void RequestCallBackAllMyOrg(System.Action<object> OnCallBackAllOrgScuess)
    {
        System.Collections.Hashtable hash = new System.Collections.Hashtable();
        // Request 307 also replies with a GardenOneKeyGoHome, but uses the OrgsAllHome interface.
        NetRequestInGarden("OrgsAllHome", "CallBackAllMyOrg", hash, 307, OnCallBackAllOrgScuess, null);
    }

	public void RequestCallBackMySelfOrgInGarden(List<int> oids,int gid,System.Action<object> OnCallBackOrgFinish)
	{
		System.Collections.Hashtable hash = new System.Collections.Hashtable();
		// Joins the ids with commas and no trailing comma: [4, 7, 9] gives "4,7,9" and one id
		// gives "4". An empty list sends an empty string.
		string oidsStr = string.Empty;
		for(int i = 0;i< oids.Count;i++)
		{
			if(i == oids.Count - 1)
			{
				oidsStr += oids[i];
			}else
			{
				oidsStr = oidsStr + oids[i] + ",";
			}
		}
		hash.Add("oids",oidsStr);
		hash.Add("gid",gid);
		NetRequestInGarden("RemoveOrg","Garden_RemoveOrg",hash,302,OnCallBackOrgFinish,null);
	}

	public void RequestGardenWaterData(List<int> oids,int gid,System.Action<object> OnWaterOrgFinish)
	{
		System.Collections.Hashtable hash = new System.Collections.Hashtable();
		// Same comma join as RequestCallBackMySelfOrgInGarden. Request 301 replies with a
		// GardenWatering.
		string oidsStr = string.Empty;
		for(int i = 0;i< oids.Count;i++)
		{
			if(i == oids.Count - 1)
			{
				oidsStr += oids[i];
			}else
			{
				oidsStr = oidsStr + oids[i] + ",";
			}
		}
		hash.Add("oids",oidsStr);
		hash.Add("gid",gid);
		NetRequestInGarden("Watering","Garden_WaterOrg",hash,301,OnWaterOrgFinish,null);
	}

	public override void Dispose ()
	{
		base.Dispose ();
		if(gardenVipInfoConfig!=null){
			gardenVipInfoConfig.Dispose();
		}
		// Back at -1, the next assignment, even of 0, counts as a change in the setter.
		mygardenWaterTimes = -1;
	}
}
