/*
 * Drives the territory feature: it fetches territory data, opens the territory, friend-box and
 * title windows, checks occupy and help actions, and starts territory battles. Each request builds
 * a Hashtable holding the session cookie and registers a node with NetWorkManager under a
 * NetProtocal id. EventNetMessage then parses each reply by protocol and calls the node's finish
 * or error callback. State shared across calls: territoryChallengeTimes, which stays -1 until
 * territory/init answers; leftCanOccupyCount, taken from the own territory's data; and
 * territoryPlayerIdBeforeBattle, which sends a reopen after a battle back to the challenged player
 * until RemoveLastTerritoryPlayer clears it.
 */
using System;
using System.Collections;




using LitJson;


public class TerritoryControl : ControlBase
{
	//占领限制等级
	   private const int occupyLevelLimit = 20;
	public string TerritoryPlayerName;
	private FriendTitleWindow friendTitleWindow;
	private FriendBoxWindow friendBoxWindow;
	private TerritoryWindow territoryWindow;
	/// <summary>
	/// Raised by the TerritoryChallengTimes setter with the new count. OpenPlayerTitleWindow
	/// replaces this delegate rather than adding to it, so only the most recently opened title
	/// window is told.
	/// </summary>
	public Action<int> OnTerritoryChallengTimesChangeEvent;
	public Action<int> OnTerritoryOccupyCountChangeEvent;
	
	#region

	public TerritoryControl()
	{

	}

	#endregion

	#region
	//玩家领地可占领数字显示
	private int leftCanOccupyCount;


	/// <summary>
	/// Unlike TerritoryChallengTimes, setting this raises no event, and OpenTerritoryWindow writes
	/// the backing field directly.
	/// </summary>
	public int LeftCanOccuptyCount 
	{
		get
		{
			return leftCanOccupyCount;
		}
		set
		{
			if (value != leftCanOccupyCount)
			{
				leftCanOccupyCount = value;
			}
		}
	
	}

	/// <summary>
	/// -1 means not fetched yet. RequestTerritoryInfo sends territory/init only while this is
	/// negative, so the count is fetched once and then kept locally, going down by one after each
	/// battle report.
	/// </summary>
	private int territoryChallengeTimes = -1;
	//玩家领地挑战次数显示
	public int TerritoryChallengTimes 
	{
		get 
		{
			return territoryChallengeTimes;
		}
		set 
		{
			// The event fires only on a real change; assigning the current value is silent.
			if (value != territoryChallengeTimes) 
			{
			
				territoryChallengeTimes = value;
				if (OnTerritoryChallengTimesChangeEvent != null)
				{
					OnTerritoryChallengTimesChangeEvent(territoryChallengeTimes);
				}
			}
		}
	}
	#endregion
	/// <summary>
	/// Stored by SaveInfoBeforeBattle and reset to None when plant selection is cancelled.
	/// </summary>
	public enum TerritoryAction
	{
		Occupation,
		Help,
		Resist,
		QiangTui,
		None
	}
	/// <summary>
	/// Set when a territory battle ends: true only for is_winning 1 together with die_status 0.
	/// </summary>
	public bool IsScuess;
	public TerritoryAction CurrentTerritoryAction = TerritoryAction.None;
	/// <summary>
	/// Any value of zero or below means the player's own territory. RequestChallengeInTerritory
	/// stores the challenged owner's id here.
	/// </summary>
	public int territoryPlayerIdBeforeBattle = -1;
	public override string GetControlName()
	{
		
		// Returns the runtime type name, for example "TerritoryControl".
		return this.GetType().ToString();
	}
	/// <summary>
	/// Hides whichever of the three windows have been opened. The null checks cover windows that
	/// were never created.
	/// </summary>
	private void CloseTerritoryWindow()
	{
		if (territoryWindow != null)
		{
			
			territoryWindow.HideWindow(true);
		}

		if (friendTitleWindow != null)
		{
			friendTitleWindow.HideWindow(true);
		}

		if (friendBoxWindow != null)
		{
			friendBoxWindow.HideWindow(true);
		}
	}
	public override void CloseWindow()
	{
		base.CloseWindow();
		
		CloseTerritoryWindow();
	}

	/// <summary>
	/// Reopens the territory UI after a battle without calling base.OpenWindow. onOpenComplete runs
	/// only after the reply has arrived and all windows are built, so it never runs below level 7.
	/// </summary>
	void OpenTerritoryWindow(Action onOpenComplete)
	{
		
		RequestTerritoryInfo((obj) =>
		{
			GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>().CloseWindow();
			territoryWindow = GameManager.GetInstance().NGUIManager.OpenWindow<TerritoryWindow>("TerritoryWindow");
			// A positive id returns the view to the player challenged in the last battle;
			// RequestTerritoryInfo has already fetched that same player's data.
			if (territoryPlayerIdBeforeBattle > 0)
			{
				OpenTerritoryWindow(obj as TerritoryData, territoryPlayerIdBeforeBattle);
			}
			else
			{
				OpenTerritoryWindow(obj as TerritoryData, GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
			}
			OpenFriendBoxWindow();
			if (onOpenComplete != null)
			{
				onOpenComplete();
			}

		});
		
	}
	
	
	/// <summary>
	/// 显示领地
	/// </summary>
	public override void OpenWindow()
	{
		// The windows are created only inside the reply callback, so nothing opens below level 7
		// or when the territory reply never reaches the callback.
		base.OpenWindow();
		RequestTerritoryInfo((obj) =>
		                     {
			GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>().CloseWindow();
			territoryWindow = GameManager.GetInstance().NGUIManager.OpenWindow<TerritoryWindow>("TerritoryWindow");
			if (territoryPlayerIdBeforeBattle > 0)
			{
				OpenTerritoryWindow(obj as TerritoryData, territoryPlayerIdBeforeBattle);
			}
			else
			{
				OpenTerritoryWindow(obj as TerritoryData, GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
			}
			OpenFriendBoxWindow();

		});

	}

	public void RemoveLastTerritoryPlayer()
	{
		// Clears the remembered opponent, so the next open shows the player's own territory.
		territoryPlayerIdBeforeBattle = -1;
	}

	private void OpenFriendBoxWindow()
	{
		friendBoxWindow = GameManager.GetInstance().NGUIManager.OpenWindow<FriendBoxWindow>("FriendBoxWindow");
		friendBoxWindow.InitFriendBoxWindow(FriendBoxWindow.FriendBoxWindowUseCondition.InTerritory,
		(FriendBoxButton friendInfoButton) =>
		{
			territoryWindow.ClearFunctionButtons();
			if (friendInfoButton.friendInfo.level >= 8)
			{
				territoryWindow.SetFriendIndex(friendInfoButton.FriendIndex);
				territoryWindow.GoToTerritoryLand(friendInfoButton.friendInfo.id);
			}
			else
			{
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@possession036"));
			}
		},new Action(()=>{
			territoryWindow.ClearFunctionButtons();
		}));
	}

	/// <summary>
	/// Only when viewing the player's own territory does this reset the friend selection to -1 and
	/// cache territory_other as the number of territories still free to occupy. A friend's data
	/// leaves that count unchanged.
	/// </summary>
	public void OpenTerritoryWindow(TerritoryData data, int currentTerritoryPlayerId)
	{
		
		if (currentTerritoryPlayerId == GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
		{
			territoryWindow.SetFriendIndex(-1);
			leftCanOccupyCount = data.territory_other;
		}
		
		territoryWindow.InitTerritoryWindow(data, currentTerritoryPlayerId, this);
		

	}

	
	/// <summary>
	/// The player's own record opens TitleWindowControl's title window with the current challenge
	/// count and hides any friend title window. Another player's record opens FriendTitleWindow and
	/// closes the title window, so only one of the two is shown.
	/// </summary>
	public void OpenPlayerTitleWindow(OccupyTerritoryInfo terrinfo)
	{

		if (terrinfo.user_id == GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
		{
			TitleWindowControl ctrl = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
			TitleWindow window = ctrl.OpenTitleWindowInCondition(ChallengeTimesType.Territory, territoryChallengeTimes,
			()=>{
				// Tries the book purchase window first and falls back to the gold-roll window when
				// that call returns false.
				if (!territoryWindow.OpenBuyChallengeTimesWindowWithBook())
				{
					territoryWindow.OpenBuyChallengeTimesWindowWithGoldRoll();
				}
			});
			// The change event is redirected to this window's handler, replacing the previous
			// listener.
			if (window.OnChallengeTimesChangeEvent != null)
			{
				OnTerritoryChallengTimesChangeEvent = window.OnChallengeTimesChangeEvent;
			}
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
				friendTitleWindow.InitFriendTitleWindow(terrinfo,()=>{
					if (!territoryWindow.OpenBuyChallengeTimesWindowWithBook())
					{
						territoryWindow.OpenBuyChallengeTimesWindowWithGoldRoll();
					}
				});
				if(friendTitleWindow.OnShowInfoChangeEvent != null)
				{
					OnTerritoryChallengTimesChangeEvent = friendTitleWindow.OnShowInfoChangeEvent;
				}
			}
			GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>().CloseWindow();
		}
	}


	public void ClosePlayerTitleWindow()
	{
		
		GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>().CloseWindow();
	}

	public void SaveInfoBeforeBattle(TerritoryAction territoryAction, string playerName)
	{
		UnityEngine.Debug.LogError("CurrentTerritoryAction::" + territoryAction.ToString());
		// Records the pending action and the target's name for use after the battle.
		CurrentTerritoryAction = territoryAction;
	
		TerritoryPlayerName = playerName;
	
	}

	/// <summary>
	/// 领地放弃
	/// </summary>
	public void RequestReleaseTerritory(int territoryPlayerId, Action<object> OnReleaseTerritoryComplete, Action<object> OnReleaseTerrFail)
	{
	
		// Posts territory/Quit for the given owner. The RequestForReleaseTerritory case passes the
		// node itself to the finish callback, and failures go to OnReleaseTerrFail.
		string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/territory/Quit";
		
		var requestArguments = new Hashtable();
		requestArguments.Add("user_id", territoryPlayerId);
		requestArguments.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		
		// Same order as the other standalone requests: turn off full-screen loading, clear pending
		// nodes, create the node, attach callbacks, then start the list with BeginNetNodeList.
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		NetRequestNode releaseTerritoryNode = GameManager.GetInstance().NetWorkManager.CreateNetNode("GetPlayerTerritoryInfo", (int)NetProtocal.RequestForReleaseTerritory, path, requestArguments);
		
		releaseTerritoryNode.onLoadRequestFinish = OnReleaseTerritoryComplete;
		releaseTerritoryNode.onLoadRequestError = OnReleaseTerrFail;
		
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}


	public void RequestForceQuitTerritory(int type, OccupyTerritoryInfo occupyTerritoryInfo, 
	                                      Action<object> OnRequestForceQuitFinish, Action<object> OnForceQuitFail)
	{
		string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/territory/ForceQuit";

	
		
		var requestArguments = new Hashtable();
		// Only type and the cookie are sent. On success the callback receives null.
		requestArguments.Add("type", type);
		requestArguments.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

		
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		NetRequestNode forceQuitTerritory = GameManager.GetInstance().NetWorkManager.CreateNetNode("ForceQuitTerritory", (int)NetProtocal.RequestForForceQuitTerritory, path, requestArguments);
		
		forceQuitTerritory.onLoadRequestFinish = OnRequestForceQuitFinish;
		forceQuitTerritory.onLoadRequestError = OnForceQuitFail;
		
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();

	}

	/// <summary>
	/// 增加领地挑战次数
	/// </summary>
	public void RequestAddChallengeTimes(int challengeBookCount, Action<object> OnFinishAddChallengeTimes)
	{
		
		// With no free territories left, this shows the @possession017 banner and uses no item.
		// Otherwise it asks the warehouse to use challengeBookCount items and passes the finish
		// callback through.
		if (leftCanOccupyCount <= 0)
		{
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@possession017"));
		}
		else
		{
		
			GameManager.GetInstance().WareHouseManager.UseToolInWareHouse(507, challengeBookCount, null, OnFinishAddChallengeTimes);
		}
	}


	public void RequestRecommendTerritory(Action<object> OnGetRecommendTerritory)
	{
		
		string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/territory/Recommend";
		var requestArguments = new Hashtable();
		requestArguments.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		NetRequestNode recommandTerritoryNode = GameManager.GetInstance().NetWorkManager.CreateNetNode("GetRecommendTerritoryInfo", (int)NetProtocal.RequestForRecommendTerritory, path, requestArguments);
		
		// The callback receives the reply's raw formatted text, not a parsed object. No error
		// callback is attached.
		recommandTerritoryNode.onLoadRequestFinish += OnGetRecommendTerritory;
		
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}


	/// <summary>
	/// 查看玩家领地信息
	/// </summary>
	public void RequestGetPlayerTerritoryInfo(int playerId, Action<object> OnFinishRequsetTerrtoryInfo)
	{
		
		// The reply is handled in the RequsetTerritoryInfo case, so the callback receives a parsed
		// TerritoryData. A parse exception is only logged, and the callback is then not called.
		string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/territory/GetTerritory";
	
		
		var requestArguments = new Hashtable();
		requestArguments.Add("user_id", playerId);
		requestArguments.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();

		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		NetRequestNode requsetTerritoryInfo = GameManager.GetInstance().NetWorkManager.CreateNetNode("GetPlayerTerritoryInfo", (int)NetProtocal.RequsetTerritoryInfo, path, requestArguments);
		
		requsetTerritoryInfo.onLoadRequestFinish = OnFinishRequsetTerrtoryInfo;
		
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	
	}

	

	public void RequestGetRewardFromTerritory(int territoryPlayerId, Action<object> OnGetTerritoryRewardComplete)
	{

        // A non-positive owner id returns at once, with no request and no callback.
        if (territoryPlayerId <= 0)

		{

                return ;

        }



        string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/territory/getAward";

		var requestArguments = new Hashtable();
		requestArguments.Add("user_id", territoryPlayerId );
		requestArguments.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

	
		NetRequestNode getTerritoryRewardNode = GameManager.GetInstance().NetWorkManager.CreateNetNode("GetPlayerTerritoryReward", (int)NetProtocal.GetTerritoryReward, path, requestArguments);
		getTerritoryRewardNode.onLoadRequestFinish += OnGetTerritoryRewardComplete;
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}


	/// <summary>
	/// 设置对手
	/// </summary>
	/// <param name="opponentInfo"></param>
	void SetBattleOpponent(OccupyTerritoryInfo opponentInfo)
	{
		// 设置挑战对手
		GameManager.GetInstance().BattleManager.BattleOpponentInfo = new PlayerDataClass.PlayerInfo();
		// Every field comes from the occupied_* side, the player currently holding the territory,
		// not from its owner's user_* fields.
		GameManager.GetInstance().BattleManager.BattleOpponentInfo.head_id = UnityUtilty.ConvertData<int>(opponentInfo.occupied_face);
		GameManager.GetInstance().BattleManager.BattleOpponentInfo.name = opponentInfo.occupied_nickname;
		GameManager.GetInstance().BattleManager.BattleOpponentInfo.VIP_endtime = opponentInfo.occupied_vip_etime;
		GameManager.GetInstance().BattleManager.BattleOpponentInfo.VIP_level = opponentInfo.occupied_vip_grade;
		GameManager.GetInstance().BattleManager.BattleOpponentInfo.level = opponentInfo.occupied_grade;
	}

	/// <summary>
	/// 领地挑战
	/// </summary>
	public void RequestChallengeInTerritory(OccupyTerritoryInfo territoryInfo, int type)
	{
	
		// Stored before the battle so that both the reopen after the battle and
		// RequestTerritoryInfo target this owner's territory.
		territoryPlayerIdBeforeBattle = territoryInfo.user_id;
		UnityEngine.Debug.LogError("territoryPlayerIdBeforeBattle---------------------------------" + territoryPlayerIdBeforeBattle);
		string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/territory/Challenge";
		
		var requestArguments = new Hashtable();
		requestArguments.Add("user_id", territoryInfo.user_id);
		requestArguments.Add("type", type);
		requestArguments.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
	
		// Path and arguments go to BattleManager.InitBattle rather than into the node list.
		GameManager.GetInstance().BattleManager.InitBattle(BattleType.LingDi, path, requestArguments, null, null);
		
		SetBattleOpponent(territoryInfo);
		
		// The battle manager's handlers are assigned with =, replacing any set for an earlier
		// battle.
		GameManager.GetInstance().BattleManager.OnCancelChoosePlantlEvent = (obj) =>
		{
			this.CurrentTerritoryAction = TerritoryAction.None;
		};
		
		GameManager.GetInstance().BattleManager.ChoosePlantControl.SetChallengeTimesInfoForTerritory(territoryInfo.cost_money.ToString(), territoryChallengeTimes.ToString());
		GameManager.GetInstance().BattleManager.OnStartBattleEvent = (obj)=>
		{
			CloseTerritoryWindow();
		};
		GameManager.GetInstance().BattleManager.OnQuitBattleEvent = (obj)=>
		{
			// Acts only when the result is a BattleFightReportInTerritory; any other object or
			// null leaves counts, gold and windows untouched.
			BattleFightReportInTerritory territoryBattleReult = obj as BattleFightReportInTerritory;
		   
			if (territoryBattleReult != null)
		    {
				// Goes through the property, so OnTerritoryChallengTimesChangeEvent fires. Honour
				// is replaced by the reported value, while gold goes down by the reported money.
				TerritoryChallengTimes--;
			
		        GameManager.GetInstance().PlayerManager.playerInfo.honour = territoryBattleReult.honor;
		        GameManager.GetInstance().PlayerManager.playerInfo.gold_count -= (decimal)territoryBattleReult.money;

		        // A win needs both is_winning 1 and die_status 0; any other pair counts as a
		        // failure. On a win, each non-null attacker's id is added to the warehouse
		        // territory list.
		        if (territoryBattleReult.fight.is_winning == 1 && territoryBattleReult.fight.die_status == 0)
		        {
					IsScuess = true;
		            // 胜利
					foreach (BattleOrgInfo battleOrgInfo in territoryBattleReult.fight.assailants)
		            {
						if (battleOrgInfo != null)
						{
					
							GameManager.GetInstance().WareHouseManager.AddOrgToTerritoryList(battleOrgInfo.id);
						}
		            }
			    }
		       else 
		       {
					IsScuess = false;
		       }

		       // Rebuilds the territory UI for the challenged owner and runs
		       // BattleClearEventHandle once the windows are ready.
		       OpenTerritoryWindow(GameManager.GetInstance().BattleManager.BattleClearEventHandle);
		    }
		};
		
	}

	/// <summary>
	/// 领地占领
	/// </summary>
	public void RequestOppcupyEmptyTerritory(int territoryPlayerId, string orgList, 
	                                         Action<object> OnOppcupyEmptyTerritoryComplete, Action<object> OnOccuptyTerritoryFail)
	{
		
		// organism_ids is sent as the caller's preformatted string. EventNetMessage takes the cost
		// off the player's gold before it calls OnOppcupyEmptyTerritoryComplete with null.
		string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/territory/Occupy";
		
		var requestArguments = new Hashtable();
		requestArguments.Add("user_id", territoryPlayerId);
		requestArguments.Add("organism_ids", orgList);
		requestArguments.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		NetRequestNode occupyTerritoryRequest = GameManager.GetInstance().NetWorkManager.CreateNetNode("OccupyEmptyTerritory", (int)NetProtocal.RequestForOccupyEmptyTerritory, path, requestArguments);
		
		occupyTerritoryRequest.onLoadRequestFinish = OnOppcupyEmptyTerritoryComplete;
		occupyTerritoryRequest.onLoadRequestError = OnOccuptyTerritoryFail;
		
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	
	}

	/// <summary>
	/// Only a count of exactly 0 blocks; the unfetched value -1 passes. On 0 it also opens a
	/// purchase window, book first and then gold roll.
	/// </summary>
	public bool CheckChallengeTimeEnough()
	{

		if (territoryChallengeTimes == 0)
		{
			if (!territoryWindow.OpenBuyChallengeTimesWindowWithBook())
			{
				territoryWindow.OpenBuyChallengeTimesWindowWithGoldRoll();
			}
			return false;
		}
		return true;
	}
	public bool  CheckCanHelpTerritory(OccupyTerritoryInfo territoryInfo)
	{

		 //  占领的范围改为20下 
        if (territoryInfo.user_grade - GameManager.GetInstance().PlayerManager.playerInfo.level >= occupyLevelLimit)
		  {
		      GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@possession039", occupyLevelLimit.ToString(), String.Empty, String.Empty, String.Empty, String.Empty));
		      return false;
		  }
		if (!CheckChallengeTimeEnough())
		{
			return false;
		}
		if (GameManager.GetInstance().PlayerManager.playerInfo.gold_count < territoryInfo.cost_money)
		{
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_BattleCostNotEnough"));
			return false;
		}
		return true;
	}


	
	public bool CheckCanOccupyTerrtitory(OccupyTerritoryInfo territoryInfo)
	{
		   //  占领的范围改为20下 
        if (territoryInfo.user_grade - GameManager.GetInstance().PlayerManager.playerInfo.level >= occupyLevelLimit)
		  {
		      GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@possession016", occupyLevelLimit.ToString(), String.Empty, String.Empty, String.Empty, String.Empty));
		      return false;
		  }
		// Running out of free territories blocks only someone else's territory; acting on one's
		// own needs no free slot.
		if (leftCanOccupyCount < 1 && (territoryInfo.user_id != GameManager.GetInstance().PlayerManager.playerInfo.player_ID) )
		{
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@possession017"));
			return false;
		}
		if (GameManager.GetInstance().PlayerManager.playerInfo.gold_count < territoryInfo.cost_money)
		{
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_BattleCostNotEnough"));
			return false;
		}
		// Challenge count is checked last, so the purchase window opens only after the level, slot
		// and gold checks have passed.
		if (!CheckChallengeTimeEnough())
		{
			return false;
		}
		return true;
	}
	// 打开领地界面前的初始化（需要请求领地初始信息）
	void RequestTerritoryInfo(Action<object> OnRequestOpenTerritoryFinishEvent)
	{

		// Below level 7 this shows the @firstpage006 banner, sends nothing and never calls the
		// callback. Otherwise, after a single clear, the init node (if needed) and the
		// GetTerritory node are queued together and started with one BeginNetNodeList.
		if (GameManager.GetInstance().PlayerManager.playerInfo.level >= 7)
		{
			GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
			GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
			//请求挑战次数
			if (territoryChallengeTimes < 0)
			{
				// Sent only while the count is unknown (-1).
				string ChallengeTimesPath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/territory/init";
				var ChallengeTimesArgument = new Hashtable();
				
				ChallengeTimesArgument.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
				NetRequestNode getChallengeTimes = GameManager.GetInstance().NetWorkManager.CreateNetNode("InitTerritoryCount", (int)NetProtocal.RequstTerritoryEnter, ChallengeTimesPath, ChallengeTimesArgument);
				getChallengeTimes.onLoadRequestFinish += (challengeCount) =>
				{
					// The reply case hands over a string, which is converted to int and assigned
					// through the property, so the change event fires.
					TerritoryChallengTimes = UnityUtilty.ConvertData<int>(challengeCount);
				};
			}
			
			// 请求领地信息
			string path = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/territory/GetTerritory";
			
			var requestArguments = new Hashtable();
			// Uses the same owner choice as the window-opening code, so the fetched data matches
			// the view shown.
			if (territoryPlayerIdBeforeBattle > 0)
			{
				requestArguments.Add("user_id", territoryPlayerIdBeforeBattle);
			}
			else
			{
				requestArguments.Add("user_id", GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
			}
			requestArguments.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
			
			NetRequestNode requsetTerritoryInfonode = GameManager.GetInstance().NetWorkManager.CreateNetNode("GetPlayerTerritoryInfo", (int)NetProtocal.RequsetTerritoryInfo, path, requestArguments);
			
			requsetTerritoryInfonode.onLoadRequestFinish = OnRequestOpenTerritoryFinishEvent;
			
			GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
		}
		else 
		{
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@firstpage006"));
		}

	}

	
	protected override void EventNetMessage (NetRequestNode netNode, net_state state)
	{
		// Dispatches on the node's protocol id. In every case, CheckNetDataException returning
		// true leads to the success path; otherwise the node goes to its error callback when one
		// is set.
		base.EventNetMessage (netNode, state);
		switch(netNode.ID)
		{
		case (int)NetProtocal.RequstTerritoryEnter:

			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
			{
				// challenge_count is accepted as a JSON number or a string and passed on as a
				// string. A missing key or any other type skips the callback.
				if (netNode.onLoadRequestFinish != null && netNode.JsonData.ContainsKey("challenge_count"))
				{
					if (netNode.JsonData["challenge_count"].Type == JSONValueType.Number)
					{
						netNode.onLoadRequestFinish(netNode.JsonData["challenge_count"].ToString());
					}
					else if (netNode.JsonData["challenge_count"].Type == JSONValueType.String)
					{
						netNode.onLoadRequestFinish(netNode.JsonData["challenge_count"].Str);
					}
				}	
			}
			else
			{
				if (netNode.onLoadRequestError != null)
				{
					netNode.onLoadRequestError(netNode);
				}
			}
            break;

		case (int)NetProtocal.RequsetTerritoryInfo :
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
			{
				if (netNode.onLoadRequestFinish != null)
				{
					try
					{
						// A deserialization exception is logged, and the callback is then not
						// called.
						TerritoryData responseData = JsonMapper.ToObject<TerritoryData>(netNode.FormatResultText);
						if (netNode.onLoadRequestFinish != null)
						{
							netNode.onLoadRequestFinish(responseData);
						}
					}
					catch (Exception ee)
					{
						UnityEngine.Debug.LogError(ee.Message);
					}


				}
				
			}
			else
			{
				if (netNode.onLoadRequestError != null)
				{
					netNode.onLoadRequestError(netNode);
				}
			}
			
			
			break;
		case (int)NetProtocal.RequestForOccupyEmptyTerritory :
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
			{
				// Without a money key, neither the gold deduction nor the callback happens. A
				// numeric value is truncated by the int cast; for example, money 150 lowers
				// gold_count by 150. The callback receives null.
				if (netNode.JsonData.ContainsKey("money"))
				{
					if (netNode.JsonData["money"].Type ==  JSONValueType.Number)
					{
                        GameManager.GetInstance().PlayerManager.playerInfo.gold_count -= (int)netNode.JsonData["money"].Number;
					}
					else if(netNode.JsonData["money"].Type ==  JSONValueType.String)
					{
                        GameManager.GetInstance().PlayerManager.playerInfo.gold_count -= UnityUtilty.ConvertData<int>(netNode.JsonData["money"].Str);
					}
					if (netNode.onLoadRequestFinish != null)
					{
						netNode.onLoadRequestFinish(null);
					}
					
				}
				
			}
			else
			{
				if (netNode.onLoadRequestError != null)
				{
					netNode.onLoadRequestError(netNode);
				}
			}
			break;
		case (int)NetProtocal.RequestForReleaseTerritory:
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
			{
				if (netNode.onLoadRequestFinish != null)
				{
					// The node itself is passed, so the caller reads the reply from it.
					netNode.onLoadRequestFinish(netNode);
				}
				
			}
			else
			{
				if (netNode.onLoadRequestError != null)
				{
					netNode.onLoadRequestError(netNode);
				}
			}
			
			break;
		case (int)NetProtocal.RequestForRecommendTerritory:
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
			{
				if (netNode.onLoadRequestFinish != null)
				{
					// Passes the raw formatted text, which the caller has to parse itself.
					netNode.onLoadRequestFinish(netNode.FormatResultText);
				}
				
			}
			else
			{
				if (netNode.onLoadRequestError != null)
				{
					netNode.onLoadRequestError(netNode);
				}
			}
			
			break;
		case (int)NetProtocal.GetTerritoryReward:
			
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
			{
				if (netNode.onLoadRequestFinish != null)
				{
					// As with release, the reward callback receives the node itself.
					netNode.onLoadRequestFinish(netNode);
				}
				
			}
			else
			{
				if (netNode.onLoadRequestError != null)
				{
					netNode.onLoadRequestError(netNode);
				}
			}
			break;
		case (int)NetProtocal.RequestForForceQuitTerritory:
			
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
			{
				
				if (netNode.onLoadRequestFinish != null)
				{
					// No local state changes here; the callback receives null.
					netNode.onLoadRequestFinish(null);
				}
			}
			else
			{
				if (netNode.onLoadRequestError != null)
				{
					netNode.onLoadRequestError(netNode);
				}
			}
			
			break;
		}
	}



}
