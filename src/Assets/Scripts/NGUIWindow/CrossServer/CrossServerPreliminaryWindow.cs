/*
 * Main screen of the cross-server preliminary round. It shows remaining challenges, points, merit,
 * server and group, and reward icons from CrossServerPreliminaryData, and routes buttons to buying
 * challenges, finding an opponent, changing troops, ranking, rewards, battle logs and rules.
 * Server calls go through RequestPreliminaryData, which queues a node on NetWorkManager with a
 * numeric id. Event_NetMessage maps ids 1020–1023 to a response type, and CommonNetDataHandle
 * parses the JSON with LitJson and calls the success callback, or calls the error callback with
 * null when the network check fails. Opening the window closes the main window, and the Return
 * button opens it again.
 */
using System;
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class CrossServerPreliminaryWindow : NGUI_windowBase {

	private CrossServerControl crossServerControl;

	public UILabel labelMeritorious;
	/// <summary>
	/// Merit as shown by showUI; the award handler adds a reward amount to it only for the label,
	/// and does not change this field.
	/// </summary>
	private int Meritorious;
	public UILabel labelRemaining_challenges;
	public UILabel labelIntegral;
	public UILabel labelQualifyingEndTime;
	public UILabel labelServer;
	public UILabel labelAddCount;
	public UnityEngine.GameObject loadingAttack;
	public UnityEngine.GameObject loadingAnimation;
	public UIFilledSprite loadingBlood;
	/// <summary>
	/// Icon slots for reward entries after the first; entry 0 is shown only as the amount in
	/// labelAddCount.
	/// </summary>
	public UITexture[] icoReward = new UITexture[3];
	public GameObject[] icoRewardObj = new GameObject[3];
	/// <summary>
	/// Counter that DoUpdate steps while isLoadingDragon is set, to fill the loading bar.
	/// </summary>
	private int nowTime;
	private bool isLoadingDragon;

	private CrossServerPreliminaryData preliminaryData;

	public void InitPreliminaryWindow(CrossServerPreliminaryData preliminaryData, CrossServerControl crossServerControl)
	{
		// Both fields are stored before showUI because showReward and the button handlers read
		// them.
		this.preliminaryData = preliminaryData;
		this.crossServerControl = crossServerControl;

		showUI (preliminaryData);
		CloseMainWindow ();
	}

	/// <summary>
	/// 展示初赛的界面信息
	/// </summary>
	/// <param name="preliminaryData">Preliminary data.</param>
	private void showUI(CrossServerPreliminaryData preliminaryData)
	{
		labelRemaining_challenges.text = preliminaryData.count.ToString ();
		labelIntegral.text = preliminaryData.integral.ToString ();
		Meritorious = preliminaryData.meritorious;
		labelMeritorious.text = preliminaryData.meritorious.ToString ();

		labelQualifyingEndTime.text = preliminaryData.qua_etime;

		// The language keys are built by appending the group numbers; for example, ugroup 2 gives
		// "@Qualifying_G2". The server name is placed before the group name.
		string groupName = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@Qualifying_G"+preliminaryData.ugroup);
		string serverName = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@Qualifying_S"+preliminaryData.sgroup);
		labelServer.text = serverName + groupName;

		showReward ();

	}

	/// <summary>
	/// 展示奖励的函数
	/// </summary>
	private void showReward()
	{
		if (preliminaryData.reward.Count == 0) {
			return;
		}

		labelAddCount.text = "X" + preliminaryData.reward [0].amount;

		// Entry 0 goes to the label, so N rewards need N-1 icon slots: 3 entries hide slot 2, 2
		// hide slots 1 and 2, and 1 hides all three.
		if(preliminaryData.reward.Count == 3)
		{
			icoRewardObj[2].SetActive(false);
		}
		
		if(preliminaryData.reward.Count == 2)
		{
			icoRewardObj[1].SetActive(false);
			icoRewardObj[2].SetActive(false);
		}
		
		if(preliminaryData.reward.Count == 1)
		{
			icoRewardObj[0].SetActive(false);
			icoRewardObj[1].SetActive(false);
			icoRewardObj[2].SetActive(false);
		}
		
		// Starts at 1 because reward[0] is shown only as the count label; reward i goes to icon
		// slot i-1, and a null entry hides its slot.
		for (int i = 1; i < preliminaryData.reward.Count; i++) {
			if(i>3)
			{
				return;
			}
			
			if(preliminaryData.reward[i]!=null)
			{
				icoReward[i-1].material.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(preliminaryData.reward[i].id);
			}else{
				icoReward[i-1].gameObject.SetActive(false);
			}
		}
	}

	private void CloseMainWindow()
	{
		MainWindowControl mainWindowControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
		mainWindowControl.CloseWindow ();
	}

	private void OpenMainWindow()
	{
		MainWindowControl mainWindowControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
		mainWindowControl.OpenWindow ();
	}

    private void BuyChallengeTimesInCrossServer()
    {
		// Stops with an error banner when the player's RMB_count is below the price of one
		// purchase.
		if (GameManager.GetInstance ().PlayerManager.playerInfo.RMB_count < this.preliminaryData.count_cost) {
			string describe = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window074");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(describe);
			return;
		}

		// count is how many purchases the player can afford: RMB_count 100 with count_cost 30
		// gives 3. A zero cost skips the division and uses count_add instead.
		int count;
		if (this.preliminaryData.count_cost == 0) {
			count = this.preliminaryData.count_add;
		} else {
			count = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count / this.preliminaryData.count_cost;
		}
		if (count > 0) {
			OptionDialogWindow optionWindow = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
			if (optionWindow != null) {
				string optionTitle = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ChallengeTimes");
				Texture2D iconTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(2);//跨服挑战次数

				// The dialog gets count_add for all three amount arguments and count_cost as the
				// GoldRoll price.
				optionWindow.InitOptionDialogWindow(OptionDialogWindowUseType.UseForBuying, optionTitle, 
				                                    this.preliminaryData.count_add, 
				                                    this.preliminaryData.count_add, 
				                                    this.preliminaryData.count_add, 
				                                    MoneyType.GoldRoll, this.preliminaryData.count_cost,  iconTexture);

				optionWindow.OnClickSureEvent = delegate(int count2) {
					// Request 1022 sends no parameters besides the cookie; the server decides how
					// many challenges are added.
					RequestPreliminaryData("AddCount", "CrossServer_AddChallengeCount", 1022,null, delegate(object obj) {
						CrossServerAddChallengeTimesData result = obj as CrossServerAddChallengeTimesData;
						// The deduction runs before count_cost is replaced by the server's new
						// price, so it charges count2 times the price the dialog showed.
						GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= count2 * this.preliminaryData.count_cost;
						
						this.preliminaryData.count = result.count;
						this.preliminaryData.count_cost = result.cost;//每次购买需要元宝
						this.preliminaryData.count_add = result.n;//每次添加次数
						
						// Only the challenge label is refreshed; the new cost and add amount take
						// effect the next time the purchase flow runs.
						labelRemaining_challenges.text = this.preliminaryData.count.ToString();		
					}, null);
				};
			}
		} else {
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_NoHaveGoldRollForChallenge"));
		}

    }

	/// <summary>
	/// Shows a loading overlay with a dragon effect for four seconds while DoUpdate fills
	/// loadingBlood, then removes them and asks the control for an opponent. The ready-battle
	/// window opens only if the reply casts to CrossServerOpponent.
	/// </summary>
	IEnumerator loadingDragon()
	{
		loadingAttack.SetActive (true);
		GameObject dragonObj = Instantiate (Resources.Load ("PVZ/effect/loading_dragon/loading_dragon")) as GameObject;
		if (dragonObj != null) {
			dragonObj.transform.parent = loadingAnimation.transform;
			dragonObj.transform.localPosition = new Vector3 (0.0f, 0.0f, -20.0f);
			dragonObj.transform.localScale = Vector3.one;
		}
		isLoadingDragon = true;
		// Reset so the bar starts empty on each search.
		nowTime = 0;

		yield return new WaitForSeconds (4.0f);

		isLoadingDragon = false;
		Destroy (dragonObj);
		loadingAttack.SetActive (false);

		crossServerControl.RequestGetOpponent (delegate(object ob) {
			CrossServerOpponent opponent = ob as CrossServerOpponent;
			if (opponent != null) {
				crossServerControl.OpenCrossServerReadyBattleWindow (opponent, this.preliminaryData);
			}

		}, null);
	}

	protected override void DoUpdate ()
	{
		base.DoUpdate ();
		if (isLoadingDragon) {
			nowTime++;
			// The fill grows by 1/385 per call: after 100 calls, it is 100/385, about 0.26.
			loadingBlood.fillAmount = nowTime / 385.0f;
		}
	}

	private void FindOppoent()
	{
		// With no challenges left, Find opens the purchase flow instead of searching.
		if (preliminaryData.count == 0) {
			BuyChallengeTimesInCrossServer();
			return;
		}

		StartCoroutine (loadingDragon ());

	}

	private void ChangeMyBattleTroops()
	{
		ChoosePlantCtrl choosePlantCrtl = GameManager.GetInstance().UIControlManager.GetControl<ChoosePlantCtrl>() as ChoosePlantCtrl;
		// The troop picker gets the remaining challenge count. The chosen lineup string is sent as
		// a sign-up, and after a successful reply the warehouse's server-battle list is updated
		// with the same string.
		choosePlantCrtl.InitChoosePlantWindowForLayoutRanks(BattleType.SpanServerSignUp, null, preliminaryData.count, delegate(string str) {

			crossServerControl.RequestCrossServerSignUp(str, delegate(object obj) {
				GameManager.GetInstance().WareHouseManager.UpOrgListInServerBattle(str);
			}, null);
		}, null);
	}

	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);

		switch (gameObjName) {
		case "ReturnButton":
			OpenMainWindow();
			HideWindow(true);
			break;
		case "AddChallengingTimesButton":
			BuyChallengeTimesInCrossServer();
			break;
		case "FindButton":
			FindOppoent();
			break;
		case "ChangeButton":
			ChangeMyBattleTroops();
			break;
		case "MeritorioButton":
			Debug.LogError("MeritorioButton::"+gameObjName);
			ShopWindowControl shopCtrl = GameManager.GetInstance().UIControlManager.GetControl<ShopWindowControl>() as ShopWindowControl;
			shopCtrl.OpenExploitShopWindow(ShopWindowControl.OpenShopWindowPlace.FromCrossServer);
			break;
		case "RankButton":
			OpenPreLiminiaryIntegralRankWindow();
			break;
		case "RewardButton":
			RequestPreliminaryReward();
			break;
		case "NewsButton":
			//跨服对战记录
			crossServerControl.RequestMyCrossServerBattleMessageLogs(delegate(object obj) {
				MyCrossServerBattleMessage myCrossServerBattleMessage = obj as MyCrossServerBattleMessage;
				crossServerControl.OpenMyBattleMessageLogWindow(myCrossServerBattleMessage);
			}, null);
			break;
		case "RuleButton":
			crossServerControl.OpenCrossServerRuleWindow (CrossServerRuleWindow.CrossServerRuleType.PriliminaryRule);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The URL is ServerPath + "/pvz/index.php/serbattle/" + interfaceName. The cookie is added to
	/// the caller's table, or to a new one when hash is null. CleanNetNodeList is called before
	/// this node is created, and BeginNetNodeList starts it.
	/// </summary>
	private void RequestPreliminaryData(string interfaceName, string des, int requestId, Hashtable hash, Action<object> OnGetDataSucessEvent, Action<object> OnGetDataFailEvent)
	{
		string urlPath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/serbattle/" + interfaceName;
		if (hash == null) {
			hash = new Hashtable();
		}
		
		hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		NetRequestNode net = GameManager.GetInstance().NetWorkManager.CreateNetNode(des, requestId, urlPath, hash);
		// Both callbacks take object: CommonNetDataHandle passes the parsed typed result on
		// success, or null on error.
		net.onLoadRequestError = OnGetDataFailEvent;
		net.onLoadRequestFinish = OnGetDataSucessEvent;
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}

	/// <summary>
	/// 打开积分榜的
	/// </summary>
	private void OpenPreLiminiaryIntegralRankWindow()
	{
		// Requests the current list (is_now 1) and opens the rank window only after data arrives.
		// The father window is set before init because the rank window's second tab calls
		// RequestPreLiminiaryIntegralRank through it.
		RequestPreLiminiaryIntegralRank (true, delegate(CrossServerPreliminaryInternalRankData rankData) {
			CrossServerPreliminaryInternalRankWindow internalRankWindow = GameManager.GetInstance ().NGUIManager.OpenWindow<CrossServerPreliminaryInternalRankWindow> ("CrossServerPreliminaryInternalRankWindow");
			internalRankWindow.SetFatherWindow (this);
			internalRankWindow.InitInternalRankWindow (rankData);
		});
	}

	/// <summary>
	/// 请求积分榜的数据
	/// </summary>
	/// <param name="isCurrent">If set to <c>true</c> is current.</param>
	/// <param name="onGetRankDataEvent">On get rank data event.</param>
	public void RequestPreLiminiaryIntegralRank(bool isCurrent, Action<CrossServerPreliminaryInternalRankData> onGetRankDataEvent)
	{
		Hashtable hash = new Hashtable();
		if (isCurrent) {
			hash.Add("is_now", 1);
		} else {
			hash.Add("is_now", 0);
		}

		// No error callback is given, so on failure onGetRankDataEvent is never called.
		RequestPreliminaryData ("IntegralRank", "CrossServer_PremininaryInteralRank", 1023, hash, delegate(object obj) {
			CrossServerPreliminaryInternalRankData rankData = obj as CrossServerPreliminaryInternalRankData;

			if(onGetRankDataEvent != null)
			{
				onGetRankDataEvent(rankData);
			}
		}, null);
	}

	private void RequestPreliminaryReward()
	{
		// Opens the reward window only after the reward list (id 1021) arrives, with this window
		// as its father.
		RequestPreliminaryData("QualifyingReward", "CrossServer_PreliminaryAward", 1021, null, delegate(object obj) {
			CrossServerPreliminaryIntegralRewardData preliminaryRewardData = obj as CrossServerPreliminaryIntegralRewardData;
			CrossServerPreliminaryAwardWindow awardWindow = GameManager.GetInstance().NGUIManager.OpenWindow<CrossServerPreliminaryAwardWindow>("CrossServerPreliminaryAwardWindow");
			awardWindow.gameObject.transform.localScale = Vector3.one;
			awardWindow.SetFatherWindow(this);
			awardWindow.InitPreliminaryAwardWindow(preliminaryRewardData);
		}, null);
	}

	/// <summary>
	/// 领取积分的奖励
	/// </summary>
	public void RequestPreliminaryAward(Action onReciveRewardsEvent)
	{
		// Claims the points reward. The reply is one RewardToolInfo that is added to the warehouse
		// and shown in a RewardWindow, and onReciveRewardsEvent runs only when that window's OK is
		// clicked. A null reply logs and returns, so the callback never runs.
		RequestPreliminaryData ("QualifyingAward", "CrossServer_PreliminaryAward", 1020, null, delegate(object obj) {
			RewardToolInfo reward = obj as RewardToolInfo;

			if(reward == null)
			{
				Debug.Log("reward is null");
				return;
			}

			List<RewardToolInfo> rewardTools = new List<RewardToolInfo>();
			rewardTools.Add(reward);
			GameManager.GetInstance().WareHouseManager.AddTool(reward.id, reward.amount);

			labelMeritorious.text = (Meritorious + reward.amount).ToString();

			RewardWindow window = GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow");
			window.InitRewadWindow(rewardTools, null, true);

			window.OnClickOkEvent = delegate {
				if(onReciveRewardsEvent != null)
				{
					onReciveRewardsEvent();
				}
			};
		}, null);
	}

	/// <summary>
	/// T is chosen by Event_NetMessage from the request id. A parse exception is caught and logged
	/// with the raw text, so neither callback runs in that case.
	/// </summary>
	private void CommonNetDataHandle<T>(NetRequestNode netNode)
	{
		if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode)) {
			
			if (netNode.onLoadRequestFinish != null) {
				try{
					T obj		= LitJson.JsonMapper.ToObject<T>(netNode.FormatResultText);
					
					if(netNode.onLoadRequestFinish !=null)
					{
						netNode.onLoadRequestFinish(obj);
					}
				}catch(Exception e){
					UnityEngine.Debug.LogError(e.Message + "  mess:" + netNode.FormatResultText);
				}
			}
		} else {
			if(netNode.onLoadRequestError != null)
			{
				netNode.onLoadRequestError(null);
			}
		}
	}

	/// <summary>
	/// Each id must match the one given to RequestPreliminaryData: 1020 award, 1021 reward list,
	/// 1022 added challenges, 1023 ranking. Other ids are ignored here.
	/// </summary>
	public override void Event_NetMessage (NetRequestNode netNode, net_state state)
	{
		base.Event_NetMessage (netNode, state);
		switch (netNode.ID) {
		case 1020:
			CommonNetDataHandle<RewardToolInfo>(netNode);
			break;
		case 1021:
			CommonNetDataHandle<CrossServerPreliminaryIntegralRewardData>(netNode);
			break;
		case 1022:
			CommonNetDataHandle<CrossServerAddChallengeTimesData>(netNode);
			break;
		case 1023:
			CommonNetDataHandle<CrossServerPreliminaryInternalRankData>(netNode);
			break;
		default:
			break;
		}
	}
}
