/*
 * Opens the fellowship (welfare) window on a chosen tab and then handles each reward reply sent
 * back to it: recharge, expense, arena, invite and gift-code awards. Tabs btn1, btn2 and btn4
 * fetch current-activity data before the window opens. btn5 first checks the player level and then
 * loads arena rank data. Every reward reply follows the same path: check a status field, add the
 * awarded tools through WareHouseManager, dispatch a warehouse message, show a banner and
 * re-request the data for that tab. Panels are located by scene object name, so the named object
 * must be present and active when a reply arrives.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class FellowshipWindowControl : ControlBase
{
	public int is_old;
	/// <summary>
	/// Cleared every time a tab is opened.
	/// </summary>
	public List<int> type;
	public int canGet;//可以领奖的标志
	public int alreadyGet;
	public int canGetNum;
	public bool has_old;
	
	public int canGETarenaRank1;
	public int canGETarenaRank2;
	public int canGETarenaRank3;
	public int canGETarenaRank4;
	
	public FellowshipRewardInfo FSAwardData;
	public GetRechargeAward rechargeAwardData;
	public ExpenseRewardData expenseRewardData;
	public ExpenseAward expenseAwardData;
	
	public FellowshipArenaRankInfo FSArenaRankData;
	public RankInfo ArenaRankInfo;
	public ArenaAwardInfo ArenaAwardInfo;
	
	public MyInvitCode myInviteCodeData;
	public InviteOhterInfo inviteOtherInfoData;
	public UseInvitCode useInviteCodeData;

	public bool isOpen;
	
	/// <summary>
	/// Null until the first tab opens it; the SendRequest callbacks use it without a null check, so
	/// a tab must have been opened first.
	/// </summary>
	private FellowshipWindow fellowShipWin;
	
	public FellowshipExpenseReward GetexpenseRewardData;
	public FellowshipGetArenaAwardInfo getArenaRankAwardData;
	public FellowshipGetGifCode getGiftCodeData;
	public FellowshipActivitiesState getActivityData;
	public WheelActivitiesState getWheelActivityData;
	/// <summary>
	/// Status copied from the latest arena award reply; 1 means the award can be claimed and 0
	/// shows the failure banner.
	/// </summary>
	public int getStatus;
	
	public int isFromWhereWindow;//主界面的0，福利界面是1
	
	/// <summary>
	/// Its Count is the number of invite claims that RefreshInviteAwardState steps through.
	/// </summary>
	public ArrayList list;
	private FellowshipInviteAwardWindow fwin7_1;
	/// <summary>
	/// Each entry's ToString() is used as a scene object name to find the invite award row that
	/// gets reset.
	/// </summary>
	public ArrayList inviteAwardList;
	
	private FellowshipInviteAward getInviteAwardData;
	
	public bool addToolSuc;
	
	/// <summary>
	/// Number of invite awards claimed so far in the current cycle; it returns to 0 once it reaches
	/// list.Count.
	/// </summary>
	public int i;
	/// <summary>
	/// Index into inviteAwardList of the row to reset after the next invite claim.
	/// </summary>
	public int j;

	/// <summary>
	/// Looked up again by object name on each invite award reply; this is a separate reference from
	/// fellowShipWin.
	/// </summary>
	private FellowshipWindow fswin;
	
	public override void OpenWindow ()
    {
		base.OpenWindow();
		// The window always opens on the first tab.
		OpenFellowShipTagWindow(TagBtn.btn1);
	}
	
	//设置是否有礼包可领取
	public void setCanGet(int canGet){
		this.canGet = canGet;
	}
	
	//获取是否有礼包可领取
	public int getCanGet(){
		return canGet;
	}

	public void OpenFellowShipTagWindow(TagBtn tagButton){

		// Created lazily so that RefreshInviteAwardState can read Count even when nothing has been
		// added yet.
		if(list == null){
			list = new ArrayList();
		}
		if(inviteAwardList == null){
			inviteAwardList = new ArrayList();
		}
		if (type == null) {
			type = new List<int> ();
		}
		// A fresh tab visit restarts the invite claim counters.
		j = 0;
		i = 0;
		if (type != null) {
			type.Clear ();
		}
		switch(tagButton){
			case TagBtn.btn1:
			case TagBtn.btn2:
			case TagBtn.btn4:
				// These tabs need server data first; the window is opened or updated only in the
				// callback.
				GameManager.GetInstance().FellowshipMananger.SendGetCurrentActivityRequest(tagButton,(obj)=>{
					// On first open the main window is closed and this window replaces it; later
					// calls only switch the tab.
					if(fellowShipWin == null)
					{
						MainWindowControl Main =  GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
						Main.CloseWindow();
						fellowShipWin = GameManager.GetInstance().NGUIManager.OpenWindow<FellowshipWindow>("FellowshipWindow");

						isOpen = true;
					}

					fellowShipWin.SetFellowShipTagWindow(tagButton);
					fellowShipWin.SetFellshipWindowInfo(obj as FellowShip_RechargeGiftInfo,tagButton);
				});
				break;

			case TagBtn.btn3:
			case TagBtn.btn6:
			case TagBtn.btn7:
				// These tabs open straight away with no request, and the main window is left as it
				// is.
				if(fellowShipWin == null)
				{
					fellowShipWin = GameManager.GetInstance().NGUIManager.OpenWindow<FellowshipWindow>("FellowshipWindow");
				}
				fellowShipWin.SetFellowShipTagWindow(tagButton);	
				isOpen = true;
				break;

			case TagBtn.btn5: //竞技场
				int level = GameManager.GetInstance().PlayerManager.playerInfo.level;
				// The arena tab needs level 10 or higher; below that only a banner appears and the
				// window is not opened.
				if(level >= 10){
					GameManager.GetInstance().FellowshipMananger.GetArenaRankInfo(()=>
					{
						if(fellowShipWin == null)
						{
							fellowShipWin = GameManager.GetInstance().NGUIManager.OpenWindow<FellowshipWindow>("FellowshipWindow");
						}
						
						fellowShipWin.SetFellowShipTagWindow(TagBtn.btn5);
						
						isOpen = true;
						
					});
				}else{
					string tips = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window149");
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(tips);
				}
				break;
			
		}
    }
	
	public override string GetControlName()
	{
		base.GetControlName();
		// Returns the runtime type name, so a subclass would report its own name.
		return this.GetType().ToString();
	}
	
	
	
	//设置福利界面充值活动的领取用
	public void GetExpenseAward(FellowshipExpenseReward expenseReward){
		GetexpenseRewardData = expenseReward;
		initExpenseAward();
	}
	
	
	public void GetArenaAward(FellowshipGetArenaAwardInfo getArenaAwardInfo){
		getArenaRankAwardData = getArenaAwardInfo;
		// The status is stored on the control because initArenaAwad reads the field rather than a
		// parameter.
		getStatus = getArenaRankAwardData.status;
		Debug.LogError("this getStatus = "+getStatus);
		initArenaAwad();
	}
	
	//设置当前活动的领取奖励
	public void GetCurrentChargeAward(GetRechargeAward getReChargeAward,TopTagBtn topBtn,TagBtn leftBtn){
		rechargeAwardData = getReChargeAward;
		initGetAwardBtn(topBtn,leftBtn);
	}
	
	//设置福利界面充值活动信息
	public void SetExpenseRewardInfo(ExpenseRewardData expenseReward){
		
		expenseRewardData = expenseReward;
		
		// GameObject.Find returns only active objects, so the expense panel must be showing or
		// this line throws.
		FellowshipExpenseRewardWindow fswin4 = GameObject.Find("3ExpenseReward").GetComponent<FellowshipExpenseRewardWindow>();
		fswin4.Init();
	}
	
	public void SetArenaRewardInfo(FellowshipArenaRankInfo arenaRankAward){
		FSArenaRankData = arenaRankAward;
		FellowshipArenaWindow fswin5 = GameObject.Find("5ArenaReward").GetComponent<FellowshipArenaWindow>();
		fswin5.Init(FSArenaRankData);
	}
	
	public void SetMyInviteCode(MyInvitCode myInviteCode){
		Debug.LogError("SetCode>>");
		myInviteCodeData =  myInviteCode;
		FellowshipInviteAwardWindow fswin7 = GameObject.Find("7InviteAward").GetComponent<FellowshipInviteAwardWindow>();
		fswin7.Init();
	}
	
	//设置他人领取已发送奖励的邀请码信息
	public void SetInviteOtherAwardInfo(InviteOhterInfo inviteOtherInfo){
		inviteOtherInfoData = inviteOtherInfo;
		// The panel reference is kept in fwin7_1 rather than a local variable.
		fwin7_1 = GameObject.Find("7InviteAward").GetComponent<FellowshipInviteAwardWindow>();
		fwin7_1.InitAwardInfo(inviteOtherInfo);
	}
	
	//设置他人领取未发送奖励的邀请码信息
	public void SetInviteCodeInfo(UseInvitCode useInviteCode){
	
		useInviteCodeData = useInviteCode;
		
		Debug.LogError("statusDATA::>>>>>>>>>>>>>>>"+useInviteCodeData.status);
		
		FellowshipInviteCodeWindow fswin6 = GameObject.Find("6InviteCode").GetComponent<FellowshipInviteCodeWindow>();
		
		fswin6.GetInviteAward(useInviteCodeData);
		
	}
	
	//设置领取礼包码信息
	public void SetGiftCodeInfo(FellowshipGetGifCode getGiftCode){
		
		getGiftCodeData = getGiftCode;
		
		FellowshipInviteCodeWindow fswin6 = GameObject.Find("6InviteCode").GetComponent<FellowshipInviteCodeWindow>();
		
		fswin6.GetGiftAward(getGiftCodeData);
		
	}
	
	/**
	 * 设置首页和福利界面七日活动领取用
	 */
	public void  GetActivityState(FellowshipActivitiesState getActivityState ,int isFrom){
		
		// isFrom 0 sends the state to the main window and 1 refreshes the fellowship window; any
		// other value only stores the data.
		getActivityData = getActivityState;
		if(isFrom == 0){
			MainWindow main = GameObject.Find("MainWindow").GetComponent<MainWindow>();
			main.InitActivityState(getActivityState);
		}
		if(isFrom == 1){
			FellowshipWindow fswin = GameObject.Find("FellowshipWindow").GetComponent<FellowshipWindow>();
			fswin.initActivityState();
		}
		
	}
	
	//设置时间
	public string getTime(int _time)
    {
        int timestamp = _time;
        // The Unix epoch is converted to local time, so the result is the local clock time of the
        // timestamp.
        DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros turns seconds into 100-ns ticks; for example, 90 becomes 900000000
        // ticks, which is 90 seconds after the epoch.
        long lTime = long.Parse(timestamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime dateTime = time.Add(toNow);
        // With the invariant "M/d/yyyy" format, index 0 after the split is the month and index 1
        // is the day; the year is dropped.
        string date = dateTime.ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture);
        string time1 = dateTime.ToLongTimeString();
        string[] datesplit = date.Split('/');
        // ToLongTimeString follows the current culture; index 0 after the split on ':' is the hour
        // and index 1 is the minutes.
        string[] time2 = time1.Split(':');
        string year = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_date001");
        string month = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_date002");
        // The result is the month plus the "@IOS_date001" text, the day plus the "@IOS_date002"
        // text, then hour:minute.
        string _date = datesplit[0] + year + datesplit[1] + month + " " + time2[0] + ":" + time2[1];
        return _date;
    }
	
	/// <summary>
	/// Every range gives count.ToString(), so the result is always the plain decimal number.
	/// </summary>
	public string SetNumName(int count){
		string countNum;
		if(count < 10){
			countNum = count.ToString();
		}else if(count < 100){
			countNum = count.ToString();
		}else if(count < 1000){
			countNum = count.ToString();
		}else{
			countNum = count.ToString();
		}
		
		return countNum;
	}
	
	//处理充值活动领取奖励成功or失败后信息
	public void initGetAwardBtn(TopTagBtn topBtn,TagBtn leftBtn){

		// Only status 1 adds tools; any value other than 0 or 1 does nothing.
		int status = rechargeAwardData.status;

		if(status == 0){
				string str = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS080");
				string str2 = GameManager.GetInstance().LanguageManager.GetLanguageByName(str);
			
		}else if(status == 1){//1有礼包可领取，此时领取奖励，发送邮件
				
				int id ;
				int  num ;
				// Every awarded item is added before success is checked, so addToolSuc reflects
				// the manager's flag after the last AddTool call.
				foreach (Content mail in rechargeAwardData.awards) { 
					id = mail.id;
					num = mail.num ;
					GameManager.GetInstance().WareHouseManager.AddTool(id,num);
				}
				
				bool isSuccess = GameManager.GetInstance().WareHouseManager.addToolSuc;
				if(isSuccess){
					bool isInform = SendMsgToWareHouse();
					if(isInform){
						string str2 = GameManager.GetInstance().LanguageManager.GetLanguageByName("@invite_scuess");
						GameManager.GetInstance().NGUIManager.CreateErrorBanner(str2);
						// Only tabs btn1, btn2 and btn4 have their data re-requested after a
						// claim.
						switch(leftBtn)
						{
							case TagBtn.btn1:
								SendRequest(topBtn,leftBtn);
								break;
							case TagBtn.btn2:
								SendRequest(topBtn,leftBtn);
								break;
							case TagBtn.btn4:
								SendRequest(topBtn,leftBtn);
								break;
						}

					}else{
						Debug.LogError("向仓库发送通知消息失败！");
					}

				}
				
		}
		
	}

	public void SendRequest(TopTagBtn topBtn,TagBtn leftBtn){

		// The top tab selects whether the current-activity list or the last-activity list is
		// re-requested; the reply refreshes the same left tab.
		switch(topBtn)
		{
			case TopTagBtn.TopCurrentActivityBtn:
				GameManager.GetInstance().FellowshipMananger.SendGetCurrentActivityRequest(leftBtn,(obj)=>{
					fellowShipWin.SetFellshipWindowInfo(obj as FellowShip_RechargeGiftInfo,leftBtn);
				});
				break;
			case TopTagBtn.TopLastActivityBtn:
				GameManager.GetInstance().FellowshipMananger.SendGetLastActivityRequest(leftBtn,(obj)=>{
					fellowShipWin.SetFellshipWindowInfo(obj as FellowShip_RechargeGiftInfo,leftBtn);
				});
				break;
		}
		// canGet is cleared as soon as the request is sent, before the reply arrives.
		canGet = 0;
		Debug.LogError("SentRequest the canGet ="+canGet);

	}
	
	
	//初始化充值奖励
	public void initExpenseAward(){
		// Same claim flow as initGetAwardBtn, except status 0 shows a banner and the refresh goes
		// through GetExpenseRewardInfo.
		int status = GetexpenseRewardData.status;
		if(status == 0){
			string a = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS080");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(a);
		}else if(status == 1){
			
			foreach (Content mail in GetexpenseRewardData.awards) { 
				int id = mail.id;
				int num = mail.num ;
				GameManager.GetInstance().WareHouseManager.AddTool(id,num);
			}
			
			bool isSuccess = GameManager.GetInstance().WareHouseManager.addToolSuc;
			if(isSuccess){
				bool isInform = SendMsgToWareHouse();
				Debug.LogError("sendMsgToWareHouse:"+isInform);
				if(isInform){
					string str2 = GameManager.GetInstance().LanguageManager.GetLanguageByName("@invite_scuess");
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(str2);

					GameManager.GetInstance().FellowshipMananger.GetExpenseRewardInfo((obj)=>{
						// The claim flag is cleared only after the refreshed expense data has
						// arrived.
						canGet = 0;
						SetExpenseRewardInfo(obj as ExpenseRewardData);
					});
					
				}else{
					Debug.LogError("向仓库发送通知消息失败！");
				}
			}
		}
	}
	
	public void initArenaAwad(){
		Debug.LogError("this status is :"+getStatus);
		if(getStatus == 0){
			string a = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS080");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(a);
		}else if(getStatus == 1){
			FellowshipArenaWindow fswin5 = GameObject.Find("5ArenaReward").GetComponent<FellowshipArenaWindow>();
			// Status 1 hands the claim to the arena panel, which must be active for the lookup to
			// succeed.
			fswin5.GetRankAward();
		}
	}
	
	
	public bool SendMsgToWareHouse(){
    	Debug.LogError("we were send msg!");
    	NGUIMessage msg = new NGUIMessage();
        msg.windowMessageType = message_type.LOADINGBOX_LoadFinish;
        msg.ExtralMessage = "Add goods to warehouse";
        GameManager.GetInstance().WindowEventManager.DispatchMessage(msg);
		// Returns true unconditionally once the message has been dispatched.
		return true;
    }

	/// <summary>
	/// 首充奖励页面，充值领取礼包协议处理方法
	/// </summary>
	public void GetInviteAward(FellowshipInviteAward getInviteAward){
		getInviteAwardData = getInviteAward;
		initInviteAward();
	}
	
	private void initInviteAward(){
		fswin = GameObject.Find("FellowshipWindow").GetComponent<FellowshipWindow>();
		// a_result plays the role that status plays in the other replies.
		int status = getInviteAwardData.a_result;
		if(status == 0){
			string str = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS080");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(str);
		}else if(status == 1){
			// Invite rewards list their quantities in amount, not num.
			foreach(AwardTool tempTool in getInviteAwardData.tools){
				int toolId = tempTool.id;
				int toolNum = tempTool.amount ;
				GameManager.GetInstance().WareHouseManager.AddTool(toolId,toolNum);
			}
			
			// Kept in a field, unlike the other claim flows, which use a local variable.
			addToolSuc = GameManager.GetInstance().WareHouseManager.addToolSuc;
			
			if(addToolSuc){
				bool isInform = SendMsgToWareHouse();
				Debug.LogError("sendMsgToWareHouse:"+isInform);
				if(isInform){
					string str2 = GameManager.GetInstance().LanguageManager.GetLanguageByName("@invite_scuess");
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(str2);
					
					RefreshInviteAwardState();
					
				}
			}else{
				Debug.LogError("向仓库发送通知消息失败！");
			}
		}
	}
	
	/// <summary>
	/// Example with list.Count 3 and j starting at 0: the first claim sets i to 1, refreshes the
	/// person count and resets row 0, then j becomes 1. The third claim sets i to 3, skips the
	/// refresh, resets row 2, calls initInviteAwardBtn and sets i back to 0.
	/// </summary>
	private void RefreshInviteAwardState(){	
		canGet = 0;
		if(i == 0){
			i =0;
		}
		
		Debug.LogError("i值等于==="+i+";count值等于 ==="+list.Count);
		i++;
		Debug.LogError("领取奖励成功，索引值增加 ==="+i);
		if(i < list.Count){
			fellowShipWin.RefreshPersonNum(i);
		}
		if(j == 0){
			j = 0;
		}
		
		Debug.LogError("inviteAwardList:::"+inviteAwardList.Count+"j的值是===="+j);
		// Uses j before it advances, so the row reset is the one for the claim just made.
		FellowshipInviteAwardInfo firstAward = GameObject.Find(inviteAwardList[j].ToString()).GetComponent<FellowshipInviteAwardInfo>();
		firstAward.ResetData();
	
		if(i >= list.Count){
			fswin.initInviteAwardBtn();
			i = 0;
		}
		// With one or zero entries j stays 0, so the same row is reset on every claim.
		if(list.Count > 1){
			j++;
		}
	}
}
