/*
 * Detail window for the tool the warehouse control has selected. It shows that tool's data and
 * leaves at most one of the Use, Sell and Develop buttons active, chosen by the current warehouse
 * tab and the tool's type or id. Use and Sell open an OptionDialogWindow for a quantity. Its
 * confirm callback sends a WareHouseManager request, and the success handler removes the consumed
 * or sold amount locally, applies side effects, refreshes the warehouse control and hides this
 * window. UseBoxCount and SellMaterialCount carry the confirmed quantity from the dialog to those
 * handlers. Develop closes the warehouse entirely and opens the talent window.
 */
using UnityEngine;

public class ToolDetailWin : NGUI_windowBase 
{
	public UITexture toolTex;
	
	public UILabel toolName;
	public UILabel toolType;
	public UILabel toolQuality;
	public UILabel toolPrice;
	public UILabel toolDes1;
	public UILabel toolDes2;
	
	
	/// <summary>
	/// Set in init from the warehouse control's orgtoolButton.toolInfo; every display field and
	/// request here reads its ToolId or GetToolInfo(). The sell handler reassigns it after removal.
	/// </summary>
	MyToolInfo toolDetail;
	public GameObject UseBtn;
	public GameObject SellBtn;
	public GameObject DevelopBtn;
	//谁打开的道具面板
	WareHouseWinContol whWinControl;
	
	/// <summary>
	/// Confirmed use quantity, stored before the request so the success handlers know how many
	/// items to remove and how much to add.
	/// </summary>
	int UseBoxCount;
	
	/// <summary>
	/// Confirmed sell quantity, kept for removal and for the sale banner in
	/// OnSellMaterialOKLoading.
	/// </summary>
	int SellMaterialCount;
	
	/// <summary>
	/// base.init runs first, then the control lookup, and only then initPanel, which needs both
	/// toolDetail and whWinControl.
	/// </summary>
	protected override void init ()
	{

		
		base.init();
		whWinControl =  GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
        if(whWinControl != null)
		{
			toolDetail = whWinControl.orgtoolButton.toolInfo;
		}
		
		
		
		
		initPanel();
	}
	
	void initPanel()
	{
		toolTex.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(toolDetail.ToolId);
		toolName.text   = toolDetail.GetToolInfo().ToolName;
		toolType.text   = GetToolType(toolDetail.GetToolInfo().ToolType);
		
		// A null or empty rarity falls back to a localized default text.
		if(toolDetail.GetToolInfo().ToolRare == string.Empty || toolDetail.GetToolInfo().ToolRare == null)
		{
			toolQuality.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@NewWarehouse07");
		}else
		{
			toolQuality.text = toolDetail.GetToolInfo().ToolRare;
		}
		
		toolPrice.text   = toolDetail.GetToolInfo().ToolSellPrice.ToString();
		toolDes1.text   = toolDetail.GetToolInfo().ToolUseResult;
		toolDes2.text   = toolDetail.GetToolInfo().ToolDescribe;
		
		Initbtn();
	}
	
	void Initbtn()
	{
		
		// All three buttons are hidden first; each switch branch then enables exactly one, and an
		// unlisted tab leaves none visible.
		DisableBtn();
		
		UnityEngine.Debug.Log("道具类型"+toolDetail.GetToolInfo().ToolType);
		UnityEngine.Debug.Log("类型"+whWinControl.chooseContentType);
		UnityEngine.Debug.LogError("toolId:::::"+toolDetail.ToolId);
		
		switch (whWinControl.chooseContentType) {
		case WHTapContentEnum.Tools:
			{
				// On the Tools tab, types 3, 4, 7, 8 and 21 to 25, or ids 9001 to 9004, get Use;
				// types 36 to 44 get Develop; anything else gets Sell. E.g. type 22 gives Use,
				// type 40 Develop, type 10 Sell.
				if ( toolDetail.GetToolInfo().ToolType == 4 || 
				    toolDetail.GetToolInfo().ToolType == 3 || 
				    toolDetail.GetToolInfo().ToolType == 7||
				    toolDetail.GetToolInfo().ToolType == 8 ||
					(toolDetail.GetToolInfo().ToolType >=21 && toolDetail.GetToolInfo().ToolType <=25) || 
				    (toolDetail.ToolId >= 9001 && toolDetail.ToolId <=9004 )
				    ) {
					UseBtn.SetActive(true);
				}else if (toolDetail.GetToolInfo ().ToolType >= 36 && toolDetail.GetToolInfo ().ToolType <= 44) {
					DevelopBtn.SetActive(true);
				}else{
					SellBtn.SetActive(true);
				}
				break;
			}
		
		case WHTapContentEnum.Material:
			SellBtn.SetActive(true);
			break;
		case WHTapContentEnum.TreasureBox:
			UseBtn.SetActive(true);
			
			break;
		case WHTapContentEnum.Books:
			{
				// The Books tab uses the same Use types except type 3 and the 9001 to 9004 ids,
				// and never offers Develop.
				if(toolDetail.GetToolInfo().ToolType == 4||
				   toolDetail.GetToolInfo().ToolType == 7||
				    toolDetail.GetToolInfo().ToolType == 8 ||
				    (toolDetail.GetToolInfo().ToolType >=21 && toolDetail.GetToolInfo().ToolType <=25)
				    ){
					UseBtn.SetActive(true);
				}else
				{
					SellBtn.SetActive(true);
				}
				
				break;
			}
		case  WHTapContentEnum.Gem:{
			
			DevelopBtn.SetActive(true);
			break;
			
		}
			
			
		default :
			break;
			
		}
		
	}
	

	
	string GetToolType(int type)
	{
		if( type == 1 )
		{
			return  GameManager.GetInstance().LanguageManager.GetLanguageByName("@windowWareHouse003");
		}
		
		if( type == 3 )
		{
			return   GameManager.GetInstance().LanguageManager.GetLanguageByName("@windowWareHouse004");
		}
		
		if( whWinControl.IsBookTool( type) )
		{
			return  GameManager.GetInstance().LanguageManager.GetLanguageByName("@windowWareHouse005");
		}
		if(whWinControl.IsGem(type))
		{
			return  GameManager.GetInstance().LanguageManager.GetLanguageByName("@windowWareHouse006");
		}
		
		return   GameManager.GetInstance().LanguageManager.GetLanguageByName("@windowPicture002");
	}
	
	//处理 按钮事件
	public override void ButtonEventBase(UnityEngine.GameObject button)
	{
		base.ButtonEventBase(button);
		

		
		// Dispatch is by the clicked GameObject's name; other names get only the base handling.
		switch(button.name)
		{
		case "Btn_Use":
		{
			ToolUseHandle();
			break;
		}
			
		case "Btn_Sell":
		{
			ToolSell();
			break;
		}
			
		case "Btn_Develop":
		{
			ToolDevelop();
			break;
		}
		}
		
		
	}
	
	void ToolSell()
	{
		
		
		// The warehouse amount, or 0 when the tool is not found there, is what the sell dialog
		// receives.
		int count = 0;
		Texture2D  showTex   = null ;
     	MyToolInfo myToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolDetail.ToolId );
		if( myToolInfo != null )
		{
			count =  myToolInfo.ToolAmount;
		}
		
		showTex = GameManager.GetInstance().ToolManager.GetIconByToolID(toolDetail.ToolId);



		int price = toolDetail.GetToolInfo().ToolSellPrice;
		WareHouseWinContol endControl      =  GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
		// The tab is captured when the dialog opens, so the confirm callback uses that tab even if
		// the selection changes meanwhile.
		WHTapContentEnum   type = endControl.chooseContentType;
		
		OptionDialogWindow endWindow =      GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
		
		endWindow.InitOptionDialogWindow(OptionDialogWindowUseType.UseForSelling, 
		                                 
		                                 toolDetail.GetToolInfo().ToolName,
		                                 
		                                 count, 
		                                 1, 
		                                 1, 
		                                 MoneyType.GoldCoin, 
		                                 price, 
		                                 showTex);

		
		endWindow.OnClickSureEvent = (int sureCount)=>{
			
			// Only Material, Tools and Books sales send a request; confirming on any other tab
			// does nothing. Note SellToolById takes the failure callback before the success one.
			if( type == WHTapContentEnum.Material || type == WHTapContentEnum.Tools||  type == WHTapContentEnum.Books)
			{
				SellMaterialCount = sureCount;

				GameManager.GetInstance().WareHouseManager.SellToolById(toolDetail.ToolId,sureCount,OnLoadingFailEvent,OnSellMaterialOKLoading);
			}
		};
	}
	
	
	void ToolUseHandle()
	{
		
		OptionDialogWindow endWindow =      GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
		int count = 0;

		Texture2D showTex = null;
		MyToolInfo myToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolDetail.ToolId );
		if( myToolInfo != null)
		{
			count =  myToolInfo.ToolAmount;
		}
		UnityEngine.Debug.LogError("仓库中该道具数量：：：：："+count);
		// The quantity offered for use is capped at 10, e.g. 25 in stock gives 10 and 3 gives 3.
		count = count > 10? 10 : count;
		UnityEngine.Debug.LogError("ToolName::::"+toolDetail.GetToolInfo().ToolName+"toolDetail.ToolId:::"+toolDetail.ToolId+"ToolImgId::::" +toolDetail.GetToolInfo().ToolImgId);


		showTex = GameManager.GetInstance().ToolManager.GetIconByToolID(toolDetail.ToolId);
		if(showTex == null)
		{
			UnityEngine.Debug.LogError("tex is null+++++++++++++++++++++");
		}
		UnityEngine.Debug.LogError("...................................");
		endWindow.InitOptionDialogWindow(OptionDialogWindowUseType.UseForUsing,
		                                 
		                                 toolDetail.GetToolInfo().ToolName,

		                                 count, 
		                                 1, 
		                                 1,
		                                 MoneyType.GiftToken, 
		                                 555, 
		                                 showTex);
		

		WareHouseWinContol endControl      =  GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
		WHTapContentEnum   type = endControl.chooseContentType;
		
		// TreasureBox opens boxes; Books uses the tool; on Tools, type 3 opens boxes, ids 9001 to
		// 9004 go to AddBloodPool and the rest are used. OpenBox and AddBloodPool take the success
		// callback first, while UseToolInWareHouse takes the failure callback first.
		endWindow.OnClickSureEvent = (int sureCount)=>{
			
			if( type == WHTapContentEnum.TreasureBox )
			{
				this.UseBoxCount = sureCount;
				
				GameManager.GetInstance().WareHouseManager.OpenBox(toolDetail.ToolId,
				 												   sureCount, 
				                                                   OnLoadingSuccessEvent,
				                                                   OnLoadingFailEvent);
				
				
			}
			if( type == WHTapContentEnum.Books)
			{

				UseBoxCount = sureCount;
				GameManager.GetInstance().WareHouseManager.UseToolInWareHouse(toolDetail.ToolId ,
				                                                              sureCount,
				                                                              OnLoadingFailEvent,
				                                                              OnUseBookOKLoading);

			}


			if(type == WHTapContentEnum.Tools )
			{
				UnityEngine.Debug.LogError("仓库里道具的混合使用"); 
				UseBoxCount = sureCount;
				if(toolDetail.GetToolInfo().ToolType == 3)
				{
					
					GameManager.GetInstance().WareHouseManager.OpenBox(toolDetail.ToolId,
					                                                   sureCount, 
					                                                   OnLoadingSuccessEvent,
					                                                   OnLoadingFailEvent);
					
				}else if ( toolDetail.ToolId >= 9001 &&  toolDetail.ToolId <= 9004)
				{
					GameManager.GetInstance().WareHouseManager.AddBloodPool(toolDetail.ToolId,sureCount,OnUseBookOKLoading,OnLoadingFailEvent);
					
				}else{
					GameManager.GetInstance().WareHouseManager.UseToolInWareHouse(toolDetail.ToolId ,
					                                                              sureCount,
					                                                              OnLoadingFailEvent,
					                                                              OnUseBookOKLoading);

				}
			}
			
			
		};
	}
	
	
	/// <summary>
	/// Success handler for use requests. It removes UseBoxCount items, refreshes the warehouse
	/// control, then applies the effect for the tool type or id and shows a banner. It ends by
	/// hiding the window. Each type check is separate, so at most the matching branches run.
	/// </summary>
	void OnUseBookOKLoading(object obj)
	{
		
		GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(toolDetail.ToolId,UseBoxCount);
		
		
		WareHouseWinContol endControl      =  GameManager.GetInstance().UIControlManager.GetControl("WareHouseWinContol") as WareHouseWinContol;
		
		
		
		endControl.RefreshInfoFromWareHouse();
		endControl.RefreshContenBtnBoxShow();
		
		if( toolDetail.GetToolInfo().ToolType == 4 ) //金矿
		{
			// Each used item adds one, e.g. using 3 raises hunt_count by 3.
			GameManager.GetInstance().PlayerManager.playerInfo.hunt_count += UseBoxCount;
		}
		
		if( toolDetail.GetToolInfo().ToolType == 7 )//竞技场挑战次数
		{
			string desString =     GameManager.GetInstance().LanguageManager.GetLanguageByName("@NewWarehouse05",UseBoxCount.ToString());
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(desString);
			
			ArenaControl endArenaControl = GameManager.GetInstance().UIControlManager.GetControl<ArenaControl>() as ArenaControl;
			// The arena control's remaining challenge count grows by the used quantity.
			endArenaControl.LeftChallengeTimes = endArenaControl.LeftChallengeTimes + UseBoxCount;
			
		}
		
		if( toolDetail.GetToolInfo().ToolType == 8 )//进攻次数
		{
			string desString =     GameManager.GetInstance().LanguageManager.GetLanguageByName ("@NewWarehouse04",UseBoxCount.ToString());
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(desString);
			
			TerritoryControl endTerritoryControl = GameManager.GetInstance().UIControlManager.GetControl<TerritoryControl>() as TerritoryControl;
			
			endTerritoryControl.LeftCanOccuptyCount = endTerritoryControl.LeftCanOccuptyCount + UseBoxCount;
			
			
		}

		if( toolDetail.GetToolInfo().ToolType == 25 )//	钻石10个
		{		
			string desString =  GameManager.GetInstance().LanguageManager
				                    .GetLanguageByName("@NewWarehouse06",UseBoxCount.ToString());
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(desString);
		}
		
		//	免费VIP特权体验 1 次
		//	免费VIP特权体验 5 次
		//	免费VIP特权体验 5 天
		//	免费VIP特权体验 1 个月
		if( toolDetail.GetToolInfo().ToolType == 21 )
		{
			
			// Types 21 to 24 all expect obj to be AddVipTimeNetData, since ChangeVipInfo reads its
			// fields directly.
			ChangeVipInfo(obj);
			
			string desString =  GameManager.GetInstance().LanguageManager
				                    .GetLanguageByName("@IOS056",UseBoxCount.ToString());
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(desString);
			
			
		}
		if( toolDetail.GetToolInfo().ToolType == 22 )
		{
			
			ChangeVipInfo(obj);
			
			string desString =  GameManager.GetInstance().LanguageManager
				.GetLanguageByName("@IOS057",UseBoxCount.ToString());
			
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(desString);
			
		}
		
		if( toolDetail.GetToolInfo().ToolType == 23 )
		{
			
			ChangeVipInfo(obj);
			
			string desString =  GameManager.GetInstance().LanguageManager
				.GetLanguageByName("@IOS057",(UseBoxCount*4).ToString());
			
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(desString);
			
		}
		
		if( toolDetail.GetToolInfo().ToolType == 24 )
		{
			
			ChangeVipInfo(obj);
			
			UnityEngine.Debug.LogError("刷新了Vip 体验卡信息");
			
			string desString =  GameManager.GetInstance().LanguageManager
				.GetLanguageByName("@IOS239",(UseBoxCount*3).ToString());
			
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(desString);
			
		}

		if( toolDetail.ToolId >= 9001 &&  toolDetail.ToolId <= 9004)
		{
			
			UnityEngine.Debug.LogError("+++++++++++++++++++++++++++_________________刷新了营养液数据");

			string desString =  GameManager.GetInstance().LanguageManager
				.GetLanguageByName("@StrengthFactory26");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(desString);
			
		}


		
		
		hideWindow();
		
	}

	/// <summary>
	/// Copies VIP level, end time, experience and next-level experience from the server result into
	/// the player info and sets vaward to 1.
	/// </summary>
	void ChangeVipInfo(object obj)
	{
		AddVipTimeNetData  addVipTimeNetData = obj as AddVipTimeNetData;
		
		GameManager.GetInstance().PlayerManager.playerInfo.VIP_level    = addVipTimeNetData.vip_level;
		GameManager.GetInstance().PlayerManager.playerInfo.VIP_endtime  = addVipTimeNetData.vip_etime;
		GameManager.GetInstance().PlayerManager.playerInfo.VIP_exp      = addVipTimeNetData.vip_exp;
		GameManager.GetInstance().PlayerManager.playerInfo.VIP_upexp    = addVipTimeNetData.vip_upexp;
		GameManager.GetInstance().PlayerManager.playerInfo.vaward       = 1;
		
	}

	/// <summary>
	/// Success handler for selling. The string form of obj is parsed as a decimal and added to
	/// gold_count. The sold count is removed, and toolDetail is fetched again so the banner uses
	/// the warehouse's current entry. The control is then refreshed and the window hidden.
	/// </summary>
	void OnSellMaterialOKLoading(object obj)
	{
		string count = obj.ToString();
		
		GameManager.GetInstance().PlayerManager.playerInfo.gold_count += decimal.Parse(count);
		
		GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(toolDetail.ToolId,SellMaterialCount);
		
		this.toolDetail = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolDetail.ToolId);
		
		string  desString =  GameManager.GetInstance().LanguageManager.GetLanguageByName("@window114", this.SellMaterialCount.ToString(),this.toolDetail.GetToolInfo().ToolName,count);
		GameManager.GetInstance().NGUIManager.CreateErrorBanner( desString);
		
		WareHouseWinContol endControl      =  GameManager.GetInstance().UIControlManager.GetControl("WareHouseWinContol") as WareHouseWinContol;
		endControl.RefreshInfoFromWareHouse();
		endControl.RefreshContenBtnBoxShow();
		
		hideWindow();
		
		
		
	}
	
	/// <summary>
	/// Success handler for opening boxes. obj is read as OpenBoxNetData, its tools and organisms
	/// are shown in a RewardWindow and each is added to the warehouse. The opened boxes are then
	/// removed and the control refreshed. This window only hides when the reward window's OK is
	/// clicked.
	/// </summary>
	void OnLoadingSuccessEvent(object obj)
	{
		
		OpenBoxNetData openBoxT = obj as OpenBoxNetData;
		
		RewardWindow window =  GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow");
		
		System.Collections.Generic.List<RewardToolInfo> rewardToolInfoList = openBoxT.tools;
		
		window.InitRewadWindow(rewardToolInfoList,openBoxT.organisms,true);
		foreach( RewardToolInfo toolInof in openBoxT.tools )
		{
			GameManager.GetInstance().WareHouseManager.AddTool(toolInof.id, toolInof.amount);
		}
		
		foreach( RewardOrginfo  orgLove  in openBoxT.organisms ){
			
			OrganismsInfo lastOrg = new OrganismsInfo(orgLove);
			
			GameManager.GetInstance().WareHouseManager.AddOrgansim(lastOrg);
		}
		
		window.OnClickOkEvent = ()=>{
			
			this.hideWindow();
		};
		
		
		
		GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(toolDetail.ToolId,UseBoxCount);
		
		
		WareHouseWinContol endControl      =  GameManager.GetInstance().UIControlManager.GetControl("WareHouseWinContol") as WareHouseWinContol;
		endControl.RefreshInfoFromWareHouse();
		endControl.RefreshContenBtnBoxShow();
		
		
		
	}
	
	/// <summary>
	/// Failure only logs: nothing is removed from the warehouse and the window stays open.
	/// </summary>
	void OnLoadingFailEvent(object obj)
	{
		
		UnityEngine.Debug.LogError("后台通信失败");
		
	}
	
	//点击 开发事件
	void ToolDevelop()
	{
		// The order matters: the control is fetched again if init did not find it, its window is
		// hidden before the control is destroyed, and only then is the talent window opened.
		HideWindow(true);
		if(whWinControl == null)
		{
			whWinControl = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
		}
		whWinControl.wareHouseWindow.HideWindow(true);
		
		
		GameManager.GetInstance().UIControlManager.DestoryControl(whWinControl);
		
		TalentWindowControl control = GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl;
		
		control.OpenWindow();	
	}
	
	/// <summary>
	/// Called at the start of Initbtn so no button from an earlier setup stays visible.
	/// </summary>
	void DisableBtn()
	{
		UseBtn.SetActive(false);
		SellBtn.SetActive(false);
		DevelopBtn.SetActive(false);
	}
}
