/*
 * Warehouse window view. `begin` takes the shared `WareHouseWinContol`, shows the arrow buttons
 * and starts on the organism tab with 48 cells. Each tab button stores its content type and
 * rebuilds `contentBase` sized by the controller's matching list. Other buttons page the content,
 * open the talent screen from level 20, close back to the main window, or recall every garden
 * plant to the warehouse after an optional confirmation, then patch local data and refresh.
 */
using System.Collections.Generic;
using UnityEngine;
/**
 * 仓库窗口,管理仓库中的显示的显示的TapContent类型，以及跳转到植物技能界面和跳转到主界面，以及进入花园
 * 
 * 进入花园的话要请求后台，可能会涉及到返回的orginfo为空的情况，这种情况记得之后在其他窗口处理，这里只做刷新
 * 
 * 公用了WareHouseWinContol管理当前window
 * */
public class WareHouseWindow : NGUI_windowBase {
	//类型
	public int type;
	//用于生成植物的窗口位置
	public Transform root;

	//仓库窗口上用于切换内容的button
	public NGUI_TapContentBase tapContent;

	public GameObject next_btn=null;
	public GameObject prev_btn=null;
	/// <summary>
	/// Gates paging only; the click sound plays either way.
	/// </summary>
	public bool CanClickArrorw = true;

	
	//仓库窗口中的仓库内容
	public PVZ_contentWareHouse_Tap contentBase;
	private WareHouseWinContol whWinControl;

	private static Dictionary<string, int> ta;


	protected override void begin ()
	{
		base.begin ();
		whWinControl = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol> () as WareHouseWinContol;
		next_btn.SetActive(true);
		prev_btn.SetActive(true);
		this.whWinControl.chooseContentType = WHTapContentEnum.Org;
		this.contentBase.init (48);
		this.contentBase.updateAllIndex (48);
		
	}
	//按钮监听基本事件
	public override void ButtonEventBase (GameObject button)
	{
		base.ButtonEventBase (button);
		switch(button.name){
		case "TagButton_1":
			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
			whWinControl.chooseContentType = WHTapContentEnum.Org;
			// Every tab uses the same four-step rebuild: reset the page list, clear `loaded`, then
			// `init` and `updateAllIndex` with the count. Only the count differs.
			this.contentBase.InitPageList();
			this.contentBase.loaded = false;
			this.contentBase.init(48);
			this.contentBase.updateAllIndex(48);
			break;
		case "TagButton_2":

			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
			whWinControl.chooseContentType = WHTapContentEnum.Tools;
			this.contentBase.InitPageList();
			this.contentBase.loaded = false;
			this.contentBase.init (whWinControl.toolList.Count);
			this.contentBase.updateAllIndex(whWinControl.toolList.Count);
			break;
		case "TagButton_3":
			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
			whWinControl.chooseContentType = WHTapContentEnum.Material;
			this.contentBase.InitPageList();
			this.contentBase.loaded = false;
			this.contentBase.init (whWinControl.matList.Count);
			this.contentBase.updateAllIndex(whWinControl.matList.Count);
			break;
		case "TagButton_4":
			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
			whWinControl.chooseContentType = WHTapContentEnum.TreasureBox;
			this.contentBase.InitPageList();
			this.contentBase.loaded = false;
			this.contentBase.init (whWinControl.treasureBoxList.Count);
			this.contentBase.updateAllIndex(whWinControl.treasureBoxList.Count);
			break;
		case "TagButton_5":
			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
			whWinControl.chooseContentType = WHTapContentEnum.Books;
			this.contentBase.InitPageList();
			this.contentBase.loaded = false;
			this.contentBase.init (whWinControl.bookList.Count);
			this.contentBase.updateAllIndex(whWinControl.bookList.Count);
			break;
		case "TagButton_6":
			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
			whWinControl.chooseContentType = WHTapContentEnum.Gem;
			this.contentBase.InitPageList();
			this.contentBase.loaded = false;
			this.contentBase.init (whWinControl.gemList.Count);
			this.contentBase.updateAllIndex(whWinControl.gemList.Count);
			break;
		case "prev_btn":
			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
			if(CanClickArrorw){
				this.contentBase.moveUp();
			}
			break;
		case "next_btn":
			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
			if(CanClickArrorw){
				this.contentBase.moveDown();
			}
			break;
		case "Button_plantGenius":
			// Below level 20 a banner is shown and nothing opens; level 20 and above continue. No
			// click sound is played for this button.
			if(GameManager.GetInstance().PlayerManager.playerInfo.level<20){
				//提示你还没开启该功能
				string warning=GameManager.GetInstance().LanguageManager.GetLanguageByName("@firstpage011");
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(warning);
				return;
			}else{
				HideWindow(true);//直接隐藏仓库窗口，如果要跳转到天赋界面再次打开的时候就会有bug
				// `Dispose` clears the cached lists and `isLoad`, so reopening the warehouse
				// reloads its data.
				whWinControl.Dispose();
				TalentWindowControl talentWindow=GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl;
				talentWindow.OpenWindow();
			}
			break;
		case "Button_plantGoHome":
			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
			PlantGoHomeHandle();
			break;
		case "Button_close":
			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
			// The controller is disposed before the main window reopens, so the next warehouse
			// open reloads.
			whWinControl.Dispose();
			//打开主界面的窗口
			
			whWinControl.OpenMainWindow();
			break;
		}

		

	}

	/**
	 * 力所有收活放进花
	 * */
	public void PlantGoHomeHandle(){
		//向后台发送请求,返回后对本地的信息做修改
		if(!whWinControl.isRemind){
			NetRequestGoHome ();
		}else{
			OptionWindow optionWindow=GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
			string text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@window090");
			optionWindow.InitOptionWindow(text,null,null,true,false);
			optionWindow.OnClickOkEvent=()=>{
				NetRequestGoHome ();
			};

			optionWindow.OnRemindChooseChangeEvent=(bool isRemind)=>{
				whWinControl.isRemind = !isRemind;
			};
		}
	}

	/// <summary>
	/// With no organisms in the garden, only a banner is shown and no request is sent.
	/// </summary>
	private void NetRequestGoHome(){
		List<int> gardenOrgIdList = GameManager.GetInstance ().WareHouseManager.GetOrgIdsInGarden ();
		Debug.LogError ("gardenOrgIdList.Count::::" + gardenOrgIdList.Count);
		if (gardenOrgIdList.Count == 0) {
			string warningText=GameManager.GetInstance().LanguageManager.GetLanguageByName("@NewWarehouse08");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(warningText);
			return;
		}else{
			GardenWindowControl gardenControl=(GardenWindowControl)GameManager.GetInstance().UIControlManager.GetControl<GardenWindowControl>();
			gardenControl.RequestCallBackAllMyOrg (this.OnLoadingGoHome);
		}
	}
	/// <summary>
	/// For each organism returned, `GardenID` 0 marks it as back in the warehouse and its `Hp`
	/// takes the server value. Example: an entry with id 7 and hp 80 sets warehouse organism 7 to
	/// `GardenID` 0 and `Hp` 80. The org list and the 48-cell page are then rebuilt.
	/// </summary>
	void OnLoadingGoHome (object obj)
	{
		GardenOneKeyGoHome garden = obj as GardenOneKeyGoHome;
		List<GardenRemoveOrgResultData> orgRemoveList=garden.orgs;
		foreach(GardenRemoveOrgResultData org in orgRemoveList){
			OrganismsInfo orgInfo=GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(org.id);
			orgInfo.GardenID=0;
			orgInfo.Hp=org.hp;
		}
		if(whWinControl==null){
			whWinControl = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
		}
		whWinControl.RefreshOrgInfoFromWareHouse();
		whWinControl.RefreshOrgContent();


	}

}
