/*
 * Drives the arena screen. Requests go out through RequestArenaData as network nodes tagged
 * 651–654, and each carries its own success and fail callbacks. Replies come back through
 * EventNetMessage, which switches on the tag; the handler parses the JSON with LitJson and calls
 * the callback stored on the node. LeftChallengeTimes is set from each arena list reply, lowered
 * when a battle starts, and raised after a purchase. Opening the arena closes the main window, and
 * closing the arena reopens it.
 */
using System;
using LitJson;
using System.Collections;
using UnityEngine;
using System.Xml.Serialization;


public class ArenaControl : ControlBase
{
    /// <summary>
    /// Null until the first successful list reply creates it. OpenWindow(Action) sends its request
    /// only while this is null, and the other members check it before use.
    /// </summary>
    private ArenaWindow arenaWindow;
    /// <summary>
    /// Receives the new count, and only when the count actually changes.
    /// </summary>
    public Action<int> OnArenaChallengeTimesChange;
    private int leftChallengeTimes;
    public int LeftChallengeTimes
    {
        get
        {
            return leftChallengeTimes;
        }

        set
        {
            // This guard stops repeat notifications: setting 3 when the count is already 3 fires
            // nothing.
            if (leftChallengeTimes != value)
            {
                leftChallengeTimes = value;
                if (OnArenaChallengeTimesChange != null)
                {
                    OnArenaChallengeTimesChange(leftChallengeTimes);
                }
            }
        }
    }
	#region override function
	/// <summary>
	/// Besides the base cleanup, this hides the arena window if it exists.
	/// </summary>
	public override void Dispose()
	{
		base.Dispose ();
		if (arenaWindow != null)
		{
			arenaWindow.HideWindow(true);
		}
	}
	public override string GetControlName ()
	{
		// This is the runtime type's full name, so a subclass would report its own name rather
		// than this class's.
		return GetType ().ToString ();
	}
	private void CloseMainWindow()
	{
		MainWindowControl mainWindowControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWindowControl.CloseWindow();
	}
	private void OpenMainWindow()
	{
		MainWindowControl mainWindowControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWindowControl.OpenWindow();
	}
	/// <summary>
	/// The main window closes only inside the success callback, after arena data has arrived. If
	/// the request fails, the main window stays open and an error banner is shown instead.
	/// </summary>
	public override void OpenWindow ()
	{
		base.OpenWindow ();
        OpenWindow(delegate() 
        {
            CloseMainWindow();
        });
	}
    /// <summary>
    /// Reverses OpenWindow: it hides the arena window if present and then reopens the main window.
    /// </summary>
    public override void CloseWindow()
    {
        base.CloseWindow();
        if (arenaWindow != null)
        {
            arenaWindow.HideWindow(true);
        }
        OpenMainWindow();
    }
	#endregion

	#region request pvz function
    /// <summary>
    /// Shared builder for the arena requests. The URL is ServerPath + "/pvz/index.php/arena/" +
    /// interfaceName, and the session cookie is appended to the parameters. The id is the tag that
    /// EventNetMessage later uses to pick a handler. Hashtable.Add throws on a duplicate key, so
    /// callers must not put "pvz_ios_cookie" into hash themselves.
    /// </summary>
    private void RequestArenaData(int id, string des, Hashtable hash, string interfaceName, Action<object> OnRequestScuess, Action<object> OnRequestFail)
    {
        // The list is cleaned before the node is created, and BeginNetNodeList runs only after
        // both callbacks are attached. This way the node starts with its callbacks already in
        // place.
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        string dataPath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/arena/" + interfaceName;
        if (hash == null)
        {
            hash = new Hashtable();
        }
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode newNode = GameManager.GetInstance().NetWorkManager.CreateNetNode(des,
                                                                                        id,
                                                                                        dataPath,
                                                                                        hash);
        newNode.onLoadRequestFinish = OnRequestScuess;
        newNode.onLoadRequestError = OnRequestFail;
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    /// <summary>
    /// Tag 651 is routed to GetArenaListDataHandle, so the success callback receives an ArenaData.
    /// </summary>
    private void RequestArenaListData(Action<object> OnGetArenaListDataScuess, Action<object> OnGetArenaListDataFail)
    {
        RequestArenaData(651,
                        "Arena_GetArenaData",
                         null,
                        "ArenaList",
                        OnGetArenaListDataScuess,
                        OnGetArenaListDataFail);
    }
    /// <summary>
    /// Tag 652 sends the level bracket as "num". The success callback receives an
    /// ArenaRankListData.
    /// </summary>
    public void RequestCurrentArenaRankList(int rankLevel, Action<object> OnGetArenaRankListDataScuess, Action<object> OnGetArenaRankListDataFail)
    {
        Hashtable rankData = new Hashtable();
        rankData.Add("num", rankLevel);
        RequestArenaData(652,
                        "Arena_GetCurrentArenaRank",
                        rankData,
                        "RankList",
                        OnGetArenaRankListDataScuess,
                        OnGetArenaRankListDataFail);
    }
    
    /// <summary>
    /// Same parameters and reply shape as the current list, but on the RankListOld endpoint with
    /// tag 653. Both tags share GetArenaRankNetHandle.
    /// </summary>
    public void RequestLastArenaRankList(int rankLevel, Action<object> OnGetLastArenaRankListDataScuess, Action<object> OnGetLastArenaRankListDataFail)
    {
        Hashtable rankData = new Hashtable();
        rankData.Add("num", rankLevel);
        RequestArenaData(653,
                        "Arena_GetLastCurrentArenaRank",
                        rankData,
                        "RankListOld",
                        OnGetLastArenaRankListDataScuess,
                        OnGetLastArenaRankListDataFail);
    }
    
    /// <summary>
    /// Tag 654 sends the organism id string as organism_ids. The handler passes true to whichever
    /// callback fires, so callers tell success from failure by which callback they receive.
    /// </summary>
    public void RequestSetOrganismListInArena(string orgIds, Action<object> OnResetOrgListInArenaScuess, Action<object> OnResetOrgListInArenaFail)
    {
        Hashtable hash = new Hashtable();
        hash.Add("organism_ids", orgIds);
        RequestArenaData(654,
                         "Arena_ResetOrgListInArena",
                         hash,
                         "SetOrganism",
                         OnResetOrgListInArenaScuess,
                         OnResetOrgListInArenaFail);
    }
    #endregion
    /// <summary>
    /// A challenge goes ahead directly while at least one attempt is left. At zero or below, the
    /// result comes from the purchase flow in BuyChallengeTimesInArena.
    /// </summary>
    private bool CheckCanChallengeInArena()
    {
        bool canChallenge = true;
        if (LeftChallengeTimes <= 0)
        {
            return BuyChallengeTimesInArena();
        }
        return canChallenge;
    }

    /// <summary>
    /// Offers two ways to buy attempts, both capped at 5 held. If the warehouse holds tool 8, using
    /// that tool is offered. Otherwise buying with gold roll at 10 per attempt is offered. In both
    /// cases a dialog opens, and the count changes only inside the confirm callback, after the
    /// server call completes.
    /// </summary>
    public bool BuyChallengeTimesInArena()
    {
        bool isCan = true;
        int maxChallengeTimes = 5;
        int newBuyCount = 0;
        MyToolInfo tool = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(8);
        if (tool != null && tool.ToolAmount > 0)
        {
            // The purchase is capped so the total held stays within 5. For example, with 3 left
            // and 4 tools, 5 < 7, so newBuyCount = 2. With 1 left and 2 tools, 5 < 3 is false, so
            // newBuyCount = 2 tools.
            if (maxChallengeTimes < LeftChallengeTimes + tool.ToolAmount)
            {
                newBuyCount = maxChallengeTimes - LeftChallengeTimes;
            }
            else
            {
                newBuyCount = tool.ToolAmount;
            }
            // newBuyCount goes negative only when more than 5 are already held. Either way, no
            // dialog opens when the cap is reached, and the @window121 banner is shown instead.
            if (newBuyCount < 0 || LeftChallengeTimes >= maxChallengeTimes)
            {
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@window121"));
                return false;
            }
            OptionDialogWindow newOptionDialogWindow = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
            Texture2D itemIcon = GameManager.GetInstance().ToolManager.GetIconByToolInfo(tool.GetToolInfo());
            // countFlag is 1, or 0 when there is nothing to buy, and the same value fills both
            // dialog arguments that follow newBuyCount.
            int countFlag = 1;
            if (newBuyCount == 0)
            {
                countFlag = 0;
            }
            newOptionDialogWindow.InitOptionDialogWindow(OptionDialogWindowUseType.UseForUsing,
                                                         tool.GetToolInfo().ToolName,
                                                         newBuyCount,
                                                         countFlag,
                                                         countFlag,
                                                         MoneyType.GoldRoll,
                                                         0,
                                                         itemIcon);
            // count is the amount confirmed in the dialog. The second callback given to
            // UseToolInWareHouse is the one that credits count attempts, removes count tools from
            // the local warehouse copy and shows the success banner. The first callback only
            // clears isCan.
            newOptionDialogWindow.OnClickSureEvent = delegate(int count)
            {
                GameManager.GetInstance().WareHouseManager.UseToolInWareHouse(8,
                                                                              count,
                                                                              new Action<object>(delegate(object obj)
                                                                              {
                                                                                  isCan = false;
                                                                              }),
                                                                              new Action<object>(delegate(object obj)
                                                                              {
                                                                                  LeftChallengeTimes += count;
                                                                                  isCan = true;
                                                                                  GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(tool.ToolId, count);
                                                                                  GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@ChallengTimes_BuyScuess"));
                                                                              }));
            };
        }
        else
        {
            // With exactly 5 attempts left, no gold roll purchase is offered.
            if (LeftChallengeTimes == 5)
            {
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@window121"));
                return false;
            }
            // Integer division gives how many attempts the balance covers at 10 each: 35 gold roll
            // affords 3. The cap is then applied, so with 4 left, 5 < 7 and newBuyCount becomes 1.
            newBuyCount = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count / 10;
            if (newBuyCount > 0)
            {
                OptionDialogWindow newOptionDialogWindow = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
                if (newOptionDialogWindow != null)
                {
                    if (maxChallengeTimes < LeftChallengeTimes + newBuyCount)
                    {
                        newBuyCount = maxChallengeTimes - LeftChallengeTimes;
                    }
                    string title = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ChallengeTimes");
                    Texture2D itemIcon = GameManager.GetInstance().ToolManager.GetIconByToolID(8);
                    int countFlag = 1;
                    if (newBuyCount == 0)
                    {
                        countFlag = 0;
                    }
                    // The 10 passed beside MoneyType.GoldRoll matches the per-attempt cost used in
                    // the division above and in the deduction below.
                    newOptionDialogWindow.InitOptionDialogWindow(OptionDialogWindowUseType.UseForBuying,
                                                                 title,
                                                                 newBuyCount,
                                                                 countFlag,
                                                                 countFlag,
                                                                 MoneyType.GoldRoll,
                                                                 10,
                                                                 itemIcon);
                    newOptionDialogWindow.OnClickSureEvent = delegate(int count)
                    {
                        GameManager.GetInstance().PlayerManager.BuyChallengeTimes(ChallengeTimesType.Arena,
                                                                                   count,
                                                                                   new Action<object>(delegate(object obj)
                                                                                   {
                                                                                        // The local balance is lowered by the same 10 per
                                                                                        // attempt: buying 2 attempts deducts 20.
                                                                                        GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= count * 10;
                                                                                        LeftChallengeTimes += count;
                                                                                        isCan = true;
                                                                                        GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@ChallengTimes_BuyScuess"));
                                                                                   }),
                                                                                   new Action<object>(delegate(object obj)
                                                                                   {
                                                                                       isCan = false;
                                                                                   }));
                    };
                }
            }
            else
            {
                // A balance under 10 gold roll affords no attempt, so the missing-currency banner
                // is shown instead of a dialog.
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_NoHaveGoldRollForChallenge"));
                isCan = false;
            }
        }
        isCan = false;
        return isCan;
    }
    public void ResetArenaWindow()
    {
        RequestArenaListData(new Action<object>(delegate(object obj)
                              {
                                  if (arenaWindow != null)
                                  {

                                      ArenaData arenaData = obj as ArenaData;
                                      arenaWindow.InitArenaWindow(this,
                                                                  arenaData);
                                      // Assigning through the property fires
                                      // OnArenaChallengeTimesChange if the server count differs
                                      // from the local one.
                                      LeftChallengeTimes = arenaData.owner.num;
                                  }
                              }),
                             new Action<object>(delegate(object obj)
                             {
                                 GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Arena_OpenFail"));
                             }) );
    }

    /// <summary>
    /// The window is created and initialised from the first successful list reply. After that, the
    /// attempt count is set, and only then does the completion action run. While arenaWindow is
    /// already set, this method sends no request and never calls the action.
    /// </summary>
    public void	OpenWindow(Action OnOpenWindowCompleteEvent)
    {
        if (arenaWindow == null)
        {
            RequestArenaListData(new Action<object>(delegate(object obj)
                                 {
                                     arenaWindow = GameManager.GetInstance().NGUIManager.OpenWindow<ArenaWindow>("ArenaWindow");
                                     ArenaData arenaData = obj as ArenaData;
                                     arenaWindow.InitArenaWindow(this,
                                                                 arenaData);
                                     LeftChallengeTimes = arenaData.owner.num;
                                     if (OnOpenWindowCompleteEvent != null)
                                     {
                                         OnOpenWindowCompleteEvent();
                                     }
                                 }),
                                 new Action<object>(delegate(object obj)
                                 {
                                     GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Arena_OpenFail"));
                                 }));
        }
    }
    /// <summary>
    /// Each call replaces BattleManager.BattleOpponentInfo with a new PlayerInfo built from the
    /// opponent's face, name, VIP and level fields.
    /// </summary>
    private void SetBattleOpponent(ArenaOpponentData opponentInfo)
    {
        GameManager.GetInstance().BattleManager.BattleOpponentInfo = new PlayerDataClass.PlayerInfo();
        GameManager.GetInstance().BattleManager.BattleOpponentInfo.head_id = opponentInfo.face;
        GameManager.GetInstance().BattleManager.BattleOpponentInfo.name = opponentInfo.nickname;
        GameManager.GetInstance().BattleManager.BattleOpponentInfo.VIP_endtime = opponentInfo.vip_etime;
        GameManager.GetInstance().BattleManager.BattleOpponentInfo.VIP_level = opponentInfo.vip_grade;
        GameManager.GetInstance().BattleManager.BattleOpponentInfo.level = opponentInfo.grade;
        
    }
    /// <summary>
    /// Starts a DouJiground battle against the opponent's userid, sending the session cookie, and
    /// then records the opponent and hooks the battle events. When no attempt is available and the
    /// purchase flow reports false, nothing is sent.
    /// </summary>
    public void RequestChallengeInArena(ArenaOpponentData opponentInfo)
    {
        if (CheckCanChallengeInArena())
        {
            string dataPath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/arena/Challenge";
            Hashtable hash = new Hashtable();
            hash.Add("uid", opponentInfo.userid);
            hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
            GameManager.GetInstance().BattleManager.StartBattleDirect(BattleType.DouJiground,
                                                                      dataPath,
                                                                      hash);
            SetBattleOpponent(opponentInfo);
            // An attempt is spent when the battle starts, not when the request is sent, and the
            // arena window is hidden at the same moment.
            GameManager.GetInstance().BattleManager.OnStartBattleEvent = delegate(object obj) 
                                                                         {
                                                                            if (arenaWindow != null)
                                                                            {
                                                                                arenaWindow.HideWindow(true);
                                                                            }
                                                                            LeftChallengeTimes -= 1;
                                                                         };
            // On leaving the battle, OpenWindow is asked to show the arena again, with
            // BattleManager.BattleClearEventHandle as its completion action.
            GameManager.GetInstance().BattleManager.OnQuitBattleEvent = delegate(object obj)
                                                                         {
                                                                            OpenWindow(GameManager.GetInstance().BattleManager.BattleClearEventHandle);
                                                                         };
        }
        
    }
    /// <summary>
    /// If CheckNetDataException passes, the reply text is mapped to ArenaData and given to the
    /// success callback. Otherwise the error callback receives null.
    /// </summary>
    private void GetArenaListDataHandle(NetRequestNode node)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
        {
            ArenaData arenaData = JsonMapper.ToObject<ArenaData>(node.FormatResultText);
            if (node.onLoadRequestFinish != null)
            {
                node.onLoadRequestFinish(arenaData);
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
    /// <summary>
    /// A parse failure is logged with the raw reply text, and in that case neither callback is
    /// called.
    /// </summary>
    private void GetArenaRankNetHandle(NetRequestNode node)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
        {
            try
            {
                ArenaRankListData rankList = JsonMapper.ToObject<ArenaRankListData>(node.FormatResultText);
                if (node.onLoadRequestFinish != null)
                {
                    node.onLoadRequestFinish(rankList);
                }
            }
            catch (Exception error)
            {
                Debug.LogError(error.Message + "  text:::" + node.FormatResultText);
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
    /// <summary>
    /// The reply body is not read; only the exception check decides which callback fires.
    /// </summary>
    private void ResetOrgListInArenaHandle(NetRequestNode node)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
        {
            if (node.onLoadRequestFinish != null)
            {
                node.onLoadRequestFinish(true);
            }
        }
        else
        {
            if (node.onLoadRequestError != null)
            {
                node.onLoadRequestError(true);
            }
        }
    }

	#region net messages

    	
    /// <summary>
    /// The base handler runs first. Tags other than 651–654 are ignored here.
    /// </summary>
    protected override void EventNetMessage(NetRequestNode netNode, net_state state)
    {
        base.EventNetMessage(netNode, state);
        switch (netNode.ID)
        {
            case 651:
                GetArenaListDataHandle(netNode);
                break;
            case 652:
                GetArenaRankNetHandle(netNode);
                break;
            case 653:
                GetArenaRankNetHandle(netNode);
                break;
            case 654:
                ResetOrgListInArenaHandle(netNode);
                break;
        }
    }
	#endregion
}
