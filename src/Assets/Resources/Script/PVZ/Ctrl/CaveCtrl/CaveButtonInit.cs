/*
 * Drives one cave slot button. InitCaveButton copies a server CaveInfos record and looks up the
 * slot's icon model id in the cave config. While cave_time is positive, Update counts it down; at
 * zero it swaps the first child's model for the full-body prefab and sets state 2. DoClickEvent
 * branches on state: 0 buys the slot with gold after level, gold and ownership checks; 1 uses or
 * buys tool 18 to cut the wait; 2 checks the entry fee, arms a gold-deduction hook and opens
 * monster selection; 3 shows the lock time. The model swaps assume the current model is child 0.
 */
using UnityEngine;
using System.Collections.Generic;
public class CaveButtonInit : NGUI_buttonBase {
	public int caveID;
	/// <summary>
	/// Remaining wait in seconds, counted down by Time.deltaTime in Update and split into hours and
	/// minutes in UseToolForUpdateCave.
	/// </summary>
	public float cave_time = 0f;//时光沙
	public float lock_time = 0f;
	public float last_time = 0f;
	/// <summary>
	/// Stays -1 until InitCaveButton runs; DoClickEvent acts only on 0 to 3, so a click before
	/// initialisation does nothing in those branches.
	/// </summary>
	public int state= -1;
	public List<MonsterInfo> monsters = null;
	public int cavemodelID;
	public int cavelistindex;
	public int CaveServerID;
	/// <summary>
	/// Enables the countdown in Update; it is set only when the server sent a positive cave_time.
	/// </summary>
	public bool CheackCave_Time = false;
	// Use this for initialization
	void Start () {
		this.gameObject.transform.localScale = Vector3.one;
	}
	public void InitCaveButton(CaveInfos buttoninfo)
	{
		caveID = buttoninfo.cave_num;
		CaveServerID = buttoninfo.id;
		cave_time = buttoninfo.cave_time;
		lock_time = buttoninfo.lock_time;
		last_time = buttoninfo.last_time;
		state = buttoninfo.state;
		monsters = buttoninfo.monsters;
		// GetCaveInfoById indexes a dictionary, so a cave_num missing from caves.csv throws here
		// instead of yielding null.
		cavemodelID= GameManager.GetInstance().CaveManager.GetCaveInfoById(caveID).CaveIconId;

		// A zero or negative cave_time leaves the countdown off, so state keeps the server's
		// value.
		if(cave_time>0)
			CheackCave_Time=true;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(CheackCave_Time)
		{
			// At 60 frames per second, deltaTime is about 0.0167, so cave_time 1.5 reaches zero
			// after roughly 90 frames.
			cave_time-=1f*Time.deltaTime;
			if(cave_time<=0)
			{
				string path="";
				// Cleared first so the model swap below happens only once.
				CheackCave_Time=false;
				Debug.Log("cooling time over");
				state=2;
				GameObject oldmodel=this.transform.GetChild(0).gameObject;
			
				// A child named "800_head(Clone)" maps to model 800 instead of cavemodelID.
				if(oldmodel.name=="800_head(Clone)")
				{	path="PVZ/orgabisms/800/800";}
				else{
					
					string modelid=cavemodelID.ToString();
					path="PVZ/orgabisms/"+modelid+"/"+modelid;
				}
				
				Debug.Log("path  "+path);
				GameObject monster=Instantiate(Resources.Load(path))as GameObject;
				monster.transform.parent=this.transform;
				// The x scale of -1 mirrors the model horizontally.
				monster.transform.localPosition=Vector3.one;
				monster.transform.localScale=new Vector3(-1,1,1);

				// Destroy is deferred to the end of the frame, so the old model is removed after
				// the new one is parented.
				Destroy(oldmodel);
			}
		}
	
	}
	/// <summary>
	/// Buttons named Monster0 to Monster6 return without acting; every other name reaches the state
	/// checks in the default branch.
	/// </summary>
	public override void DoClickEvent ()
	{
		base.DoClickEvent ();
		Debug.Log(this.gameObject.name);
		CaveCtrl cavectrl=GameManager.GetInstance().UIControlManager.GetControl("CaveCtrl") as CaveCtrl;

		switch(this.gameObject.name)
		{
		case "Monster0":
				return;
		case "Monster1":
			return;
		case "Monster2":
			return;
		case "Monster3":
			return;
		case "Monster4":
			return;
		case "Monster5":
			return;
		case "Monster6":
			return;
		default:
			#region default
			int Playerlevel=GameManager.GetInstance().PlayerManager.playerInfo.level;
			decimal Playergold=GameManager.GetInstance().PlayerManager.playerInfo.gold_count;
				
			// The config lookup is repeated for each field, and each lookup carries the missing-id
			// throw noted in InitCaveButton.
			int cave_opengold=GameManager.GetInstance().CaveManager.GetCaveInfoById(caveID).open_money;//开启所需金币

			int caveminlevel=GameManager.GetInstance().CaveManager.GetCaveInfoById(caveID).min_grade;//洞口需要的等级
			decimal cavegold=GameManager.GetInstance().CaveManager.GetCaveInfoById(caveID).money;

			// The state checks are separate ifs, and state changes only inside later server
			// callbacks, so one click runs the branch for the state it saw.
			if (this.state==0)//can open
			{

				
				if(Playerlevel<caveminlevel)
				{
					Debug.Log("cavemin_level  "+caveminlevel);
					
					GameManager.GetInstance().AudioManager.AddSound("button_low");
					string errorBannerText=GameManager.GetInstance ().LanguageManager.GetLanguageByName("@hunting010",caveminlevel.ToString(),string.Empty,string.Empty,string.Empty,string.Empty);
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(errorBannerText,1.5f);
					return;
				}
				
				// The player's gold is a decimal compared with an int price; for example, a player
				// with 499 gold is refused a 500-gold cave.
				if(Playergold<cave_opengold)
				{
					GameManager.GetInstance().AudioManager.AddSound("button_low");
					string errorBannerText=GameManager.GetInstance ().LanguageManager.GetLanguageByName("@hunting011",cave_opengold.ToString(),string.Empty,string.Empty,string.Empty,string.Empty);
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(errorBannerText,1.5f);
					return;
				}

				//无开启权限判断2014.8.7
				if(cavectrl.GetFriendID()!=GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
				{
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance ().LanguageManager.GetLanguageByName("@hunting012"));
					return;
				}



				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				Texture2D gold = ResourceManager.LoadResource(ResourceManager.ToolIconRootPath + ResourceManager.ToolGoldCoinTextureId) as Texture2D;
				Debug.LogError("ResourceManager.ToolIconRootPath:::::"+ResourceManager.ToolIconRootPath+"ResourceManager.ToolGoldCoinTextureId:::::::"+ResourceManager.ToolGoldCoinTextureId);
				GameObject optionDialog=GameManager.GetInstance()
					.NGUIManager.OpenWindow("OptionDialogWindow");
				// The purchase dialog is fixed at a count of 1, priced at cave_opengold in gold
				// coins.
				optionDialog.GetComponent<OptionDialogWindow>().InitOptionDialogWindow(OptionDialogWindowUseType.UseForCaveBuying,null,1,1,1,MoneyType.GoldCoin,cave_opengold,gold);
				
				
				optionDialog.GetComponent<OptionDialogWindow>().OnClickSureEvent=delegate (int choosecount) {
					
					// Gold is taken from the local player only after the server confirms the
					// purchase, and then the parent CaveWindow's monsters are destroyed.
					GameManager.GetInstance().CaveManager.SendOpenCaveGird(caveID,delegate(object _obj) {
						
						GameManager.GetInstance().PlayerManager.playerInfo.gold_count-=cave_opengold;
						string SuccessBannerText=GameManager.GetInstance ().LanguageManager.GetLanguageByName("@hunting028");
						GameManager.GetInstance().NGUIManager.CreateErrorBanner(SuccessBannerText);
						
						CaveWindow fatherWin =fatherWindow as CaveWindow;
						fatherWin.DestoryMonster();
					});
				
					
				};
				
				
			}
			if(this.state==1)//use tool
			{
				UseToolForUpdateCave();
			}
			if(this.state==2)//你已进入此山洞了
			{

			// The entry fee is only checked here; the deduction happens later.
			if(Playergold<cavegold)
				{
					GameManager.GetInstance().AudioManager.AddSound("button_low");
					string errorBannerText=GameManager.GetInstance ().LanguageManager.GetLanguageByName("@hunting007",cavegold.ToString(),string.Empty,string.Empty,string.Empty,string.Empty);
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(errorBannerText,1.5f);
					return;
				}


				ChoosePlantCtrl ctrl = GameManager.GetInstance().UIControlManager.GetControl("ChoosePlantCtrl") as ChoosePlantCtrl;
				// The hook is assigned, not added, so it replaces any earlier hook, and gold is
				// taken only when ChoosePlantCtrl invokes it at battle start.
				ctrl.OnBattleStartReduceGold = delegate(){
					Debug.Log("挑战洞口需要扣除金币: "+cavegold);
					GameManager.GetInstance().PlayerManager.playerInfo.gold_count -= cavegold;
				};

				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				cavectrl.SetCaveIndex(caveID);
				// Passes the slot's monster list, the server-side cave id and the current cave
				// level on to the monster selection window.
				cavectrl.OpenChooseOrganismWindow(monsters,CaveServerID,cavectrl.CurrentCaveLevel);

				// send event to install newguide 2013.8.18
				NGUIMessage install = new NGUIMessage();
				install.ExtralMessage = "New FirstCave is choosed";
				GameManager.GetInstance().WindowEventManager.DispatchMessage(install);
			}

			if(this.state==3)//load
			{
				// lock_time is shown as the raw stored value without unit conversion.
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance ().LanguageManager.GetLanguageByName("@hunting006",lock_time.ToString(),string.Empty,string.Empty,string.Empty,string.Empty));
			}
			#endregion
			break;
		}
	}
	//道具使用
	void UseToolForUpdateCave()
	{
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		// Tool 18 is looked up in both the warehouse and the tool table; a null warehouse entry or
		// zero amount leads to the purchase dialog instead of use.
		MyToolInfo mytoolinfo=GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(18);
		ToolInfo timesandToolInfo=GameManager.GetInstance().ToolManager.GetToolInfoByID(18);
		Texture2D texture=GameManager.GetInstance().ToolManager.GetIconByToolID(18);
		
		//道具不存在
		if(mytoolinfo==null||mytoolinfo.ToolAmount==0)
		{
			
			// Integer division caps the purchase: RMB_count 23 gives 4, and any amount below 5
			// gives 0 and shows the error banner. The same 5 is passed below as the unit price.
			int canBuyCount=GameManager.GetInstance().PlayerManager.playerInfo.RMB_count/5;
			Debug.LogError("canBuyCount::"+canBuyCount);
			if(canBuyCount<=0)
			{
				GameManager.GetInstance().AudioManager.AddSound("button_low");
				string errorBanner=GameManager.GetInstance ().LanguageManager.GetLanguageByName("@hunting025");
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(errorBanner);
				return;
			}
			
			GameObject optionDialog=GameManager.GetInstance()
				.NGUIManager.OpenWindow("OptionDialogWindow");
			optionDialog.GetComponent<OptionDialogWindow>().InitOptionDialogWindow(OptionDialogWindowUseType.UseForBuying,timesandToolInfo.ToolName,canBuyCount,
			                                                                       1,1,MoneyType.GoldRoll,5,
			                                                                       texture);
			
			
			optionDialog.GetComponent<OptionDialogWindow>().OnClickSureEvent=delegate (int choosecount) {
				
				// Goods 2018 is bought in the chosen count; on success the same count of tool 18
				// is added to the local warehouse.
				GameManager.GetInstance().ShopManager.BuyGoodsById(2018,choosecount,null,
				                                                   delegate (object _obj) {
					//额外次数先添加在仓库道具里
					GameManager.GetInstance().WareHouseManager.AddTool(18,choosecount);
					string SuccessBanner=GameManager.GetInstance ().LanguageManager.GetLanguageByName("@hunting026",choosecount.ToString(),string.Empty,string.Empty,string.Empty,string.Empty);
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(SuccessBanner);
				});
				
				
			};
			
			// Buying does not use the tool, so the player must click again to apply it.
			return;
		
		}
		
		GameObject optionDialog1=GameManager.GetInstance()
			.NGUIManager.OpenWindow("OptionDialogWindow");
		// Example: cave_time 5400 gives hour 1 and minue (1.5 - 1) * 60 = 30. A partial minute
		// truncates, so 3630 gives hour 1 and minue 0.
		int hour=(int)(cave_time/3600);
		Debug.Log("hour"+hour);
		int minue=-1;
		if(hour!=0)
			minue=(int)((cave_time/3600-hour)*60);
		else
			minue=(int)(cave_time/3600*60);
		
		
		Debug.Log("小时    "+cave_time/3600);
		Debug.Log("分钟   "+minue);
		Debug.Log("Minute"+minue);
		int recoveryTimes=-1;
		// The tool count is the hours rounded up: 5400 s needs 2, 3600 s needs 1 and 1800 s needs
		// 1. Under 60 s, hour and minue are both 0, so this gives 0.
		if(minue==0)
			recoveryTimes=hour;
		else
			recoveryTimes=hour+1;
		
		string noteText=string.Empty;
		// Under a minute, the remaining seconds are shown with a fixed count of "1", because
		// recoveryTimes is 0 there.
		if(cave_time<60)
		{
			int minute=(int)cave_time;
			noteText= GameManager.GetInstance ().LanguageManager.GetLanguageByName("@hunting029",minute.ToString(),"1",null,string.Empty,string.Empty);
		}
		else
		{
			noteText=GameManager.GetInstance ().LanguageManager.GetLanguageByName("@hunting016",hour.ToString(), minue.ToString(),recoveryTimes.ToString(),string.Empty,string.Empty);
		}
		// recoveryTimes is passed as the dialog's count, maximum and default.
		optionDialog1.GetComponent<OptionDialogWindow>().InitOptionDialogWindow(OptionDialogWindowUseType.UseForCaveUsing,noteText,recoveryTimes,
		                                                                        recoveryTimes,recoveryTimes,MoneyType.GoldRoll,0,
		                                                                        texture);
		
		
		optionDialog1.GetComponent<OptionDialogWindow>().OnClickSureEvent=delegate (int choosecount) {
			// Forced to 1 because the dialog count was 0 under a minute.
			if(cave_time<60)
				choosecount=1;
			// Compared against the warehouse entry captured when the dialog opened.
			if(choosecount>mytoolinfo.ToolAmount)
			{
				string errorBanner=GameManager.GetInstance().LanguageManager.GetLanguageByName("@hunting027");
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(errorBanner);
				return ;
			}
			// After the server accepts, the model is swapped and state becomes 2, then the used
			// tools are removed from the local warehouse.
			GameManager.GetInstance().CaveManager.SendUseTimesands(CaveServerID,delegate(object _obj) {
				
				string path="";
				GameObject oldmodel=this.gameObject.transform.GetChild(0).gameObject;
				if(oldmodel.name=="800_head(Clone)")
				{	path="PVZ/orgabisms/800/800";}
				else{
					path="PVZ/orgabisms/"+cavemodelID+"/"+cavemodelID;
				}
				
				Destroy(oldmodel);
				state=2;
				
				Debug.Log("path  "+path);
				GameObject monster=Instantiate(Resources.Load(path))as GameObject;
				monster.transform.parent=this.transform;
				monster.transform.localPosition=new Vector3(1,1,1);
				monster.transform.localScale=new Vector3(-1,1,1);
				GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(mytoolinfo,choosecount);
				string SuccessBannerText=GameManager.GetInstance ().LanguageManager.GetLanguageByName("@hunting002",choosecount.ToString(),string.Empty,string.Empty,string.Empty,string.Empty);
			});
		};
		
	}
	
	
	/// <summary>
	/// OpenShowMonsterInfo must create the object named "cave_monterinfo_tips" first, since
	/// GameObject.Find returns only active objects. The tip is then moved under this button's
	/// parent.
	/// </summary>
	void InitShowMonsterInfo(CaveCtrl cavectrl,int buttonindex)
	{
		cavectrl.OpenShowMonsterInfo(buttonindex);
		
		GameObject ShowMonsterInfoTips=GameObject.Find("cave_monterinfo_tips");
		ShowMonsterInfoTips.transform.parent= this.gameObject.transform.parent;
		ShowMonsterInfoTips.transform.localScale=new Vector3(1,1,1);
		
	}

}
