/*
 * Controller behind the warehouse window. It caches organism and tool lists copied from
 * `WareHouseManager`, sorting tools into material, treasure box, book and gem lists by `ToolType`.
 * `Init`, or `OpenWindow` while `isLoad` is false, fills the lists; `Dispose` empties them,
 * unregisters the UI message handler and clears `isLoad`, so the next open reloads. Content
 * buttons register as `orgtoolButton`, and the refresh methods rebuild the window's `contentBase`
 * from these lists.
 */
using System.Collections.Generic;
using UnityEngine;


public class WareHouseWinContol : ControlBase {
	public WareHouseWindow wareHouseWindow;
	public PlantDetailWin plantDetailWin;
	public SkillLearPanelWindow skillLearnWin;

	//保存当前的window显示的是org，book等等其中的哪一个内容
	public WHTapContentEnum chooseContentType;
	//保存当前显示的org或者tool的格子
	public WareHouseContentButton orgtoolButton;

	public ToolInfo qualityTool;

	/// <summary>
	/// `true` after a load. `OpenWindow` skips reloading while it is set, and `Dispose` clears it.
	/// </summary>
	public bool isLoad=false;

	//是否提醒
	public bool isRemind = true;

	//仓库中org的list
	public List<OrganismsInfo> orgList=new List<OrganismsInfo>();
	

	//仓库中tool的list
	public List<MyToolInfo> toolList = new List<MyToolInfo>();

	//材料类的list
	public List<MyToolInfo> matList = new List<MyToolInfo>();

	//宝箱类的list
	public List<MyToolInfo> treasureBoxList = new List<MyToolInfo>();

	public List<MyToolInfo> bookList = new List<MyToolInfo>();
	
	public List<MyToolInfo> gemList = new List<MyToolInfo>();

	protected override void Init ()
	{
		base.Init ();
		RefreshInfoFromWareHouse ();
		//set isload flag
		isLoad = true;
		//订阅消息工厂的信息
		GameManager.GetInstance ().WindowEventManager.RegisterUIMessage (OnRecieveUIMessageHandle);
	}
	public void OnRecieveUIMessageHandle(NGUIMessage uimessage){
	}
	/// <summary>
	/// Rebuilds only `orgList`; the tool lists are left as they are.
	/// </summary>
	public void RefreshOrgInfoFromWareHouse(){
		if(orgList!=null&&orgList.Count>0){
			orgList.Clear();
		}
		if(GameManager.GetInstance().WareHouseManager.GetOrgList() != null){
			foreach(int id in GameManager.GetInstance().WareHouseManager.GetOrgList().Keys){
				orgList.Add(GameManager.GetInstance().WareHouseManager.GetOrgList()[id]);
			}
		}
	}
	public void RefreshInfoFromWareHouse(){
		if(orgList!=null){
			orgList.Clear();
		}
		if(toolList!=null){
			toolList.Clear();
		}
		if(matList!=null){
			matList.Clear();
		}
		if(treasureBoxList!=null){
			treasureBoxList.Clear();
		}
		if(bookList!=null){
			bookList.Clear();
		}
		if(gemList!=null){
			gemList.Clear();
		}
		if(GameManager.GetInstance().WareHouseManager.GetOrgList() != null){
			foreach(int id in GameManager.GetInstance().WareHouseManager.GetOrgList().Keys){
				if(orgList==null){
					Debug.LogError("orgList is still null");
				}
				orgList.Add(GameManager.GetInstance().WareHouseManager.GetOrgList()[id]);
			}
			// The tool lists are filled inside the organism branch, so they stay empty when the
			// manager returns no organism list.
			if(GameManager.GetInstance().WareHouseManager.GetToolList()!=null){
				foreach(int toolId in GameManager.GetInstance().WareHouseManager.GetToolList().Keys){
					toolList.Add(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId]);
					if(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId].GetToolInfo()==null){
						Debug.LogError("WareHouseManager.GetToolList()[i].GetToolInfo() is null");
					}
					if(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId].GetToolInfo().ToolType == 1){
						matList.Add(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId]);
					}
					if(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId].GetToolInfo().ToolType == 3){
						treasureBoxList.Add(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId]);
					}
					if(IsBookTool(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId].GetToolInfo().ToolType)){
						bookList.Add(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId]);
					}
					if(IsGem(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId].GetToolInfo().ToolType)){
						gemList.Add(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Example: type 10 or 17–20 returns false, and type 21 returns true.
	/// </summary>
	public bool IsBookTool(int type){
		if((type >= 4 && type <= 9) || (type >= 11 && type <= 16)||(type >= 21 && type <= 35)){
			return true;
		}
		return false;
	}

	public bool IsGem(int type){
		if(type >= 36 && type <= 44){
			return true;
		}
		return false;
	}

	/**
	 * 从org和tool的内容格子中回来后，更新仓库window上，用于回退背包或组之前的状态
	 * */
	public void ChangeChooseOrgInfoInButton(){
		// After a refresh, this points the button's `chooseOrg` at the current list entry with the
		// same `Id`. If no entry matches, the old reference is kept.
		foreach(OrganismsInfo info in orgList){
			if(info.Id==this.orgtoolButton.chooseOrg.Id){
				this.orgtoolButton.chooseOrg=info;
			}
		}
	}

	public override string GetControlName(){
		return GetType().ToString();
	}

	/// <summary>
	/// Opens the warehouse window, then closes the main window through its own controller.
	/// </summary>
	public override void OpenWindow(){
		base.OpenWindow();
		if(!isLoad){
			//刷新仓库数据
			RefreshInfoFromWareHouse();
			//set isload flag
			isLoad = true;
		}
		
		wareHouseWindow=GameManager.GetInstance().NGUIManager.OpenWindow<WareHouseWindow>("PVZ_windowWareHouse");
		CloseMainWindow();
	}

	//仓库中有从详情界面返回时使用的方法
	public void OnOpenWindow(){
		wareHouseWindow=GameManager.GetInstance().NGUIManager.OpenWindow<WareHouseWindow>("PVZ_windowWareHouse");
	}

	private void CloseMainWindow(){
		MainWindowControl mainWindow=GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl> () as MainWindowControl;
		mainWindow.CloseWindow();
	}

	public void OpenMainWindow(){
		MainWindowControl mainWindow=GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl> () as MainWindowControl;
		mainWindow.OpenWindow();
	}

	/// <summary>
	/// The lists are emptied and `isLoad` is reset, so a later `OpenWindow` repopulates them.
	/// </summary>
	public override void Dispose ()
	{
		base.Dispose ();

		if(orgList!=null&&orgList.Count>0){
			orgList.Clear();
		}
		if(toolList!=null&&toolList.Count>0){
			toolList.Clear();
		}
		if(matList!=null&&matList.Count>0){
			matList.Clear();
		}
		if(treasureBoxList != null && treasureBoxList.Count > 0){
			treasureBoxList.Clear();
		}
		if(bookList != null && bookList.Count > 0){
			bookList.Clear();
		}
		if(gemList != null && gemList.Count > 0){
			gemList.Clear();
		}
		GameManager.GetInstance ().WindowEventManager.UnRegisterUIMessage (OnRecieveUIMessageHandle);
		isLoad = false;
	}

	/// <summary>
	/// Re-reads the selected tool by id. If it is gone or its amount is 0, the active tab's page is
	/// rebuilt from that tab's list size and the method returns. Otherwise only the count label is
	/// updated, for example "X5".
	/// </summary>
	public void RefreshContenBtnBoxShow(){
		//刷新此WareHouseContentButton中显示的物体种类，数量，名字
		//刷新HP条
		this.orgtoolButton.toolInfo=GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(this.orgtoolButton.toolInfo.ToolId);
		if(this.orgtoolButton.toolInfo==null||this.orgtoolButton.toolInfo.ToolAmount==0){
			//重新加载整个面板，如果本来这个格子保存的是tool背包，开启的格子中tool种类少于格子数量

			if(chooseContentType==WHTapContentEnum.TreasureBox){
				this.wareHouseWindow.contentBase.InitPageList();
				this.wareHouseWindow.contentBase.loaded = false;
				this.wareHouseWindow.contentBase.init (treasureBoxList.Count);
				this.wareHouseWindow.contentBase.updateAllIndex(treasureBoxList.Count);
				return;
			}else if(chooseContentType==WHTapContentEnum.Material){
				this.wareHouseWindow.contentBase.InitPageList();
				this.wareHouseWindow.contentBase.loaded = false;
				this.wareHouseWindow.contentBase.init (matList.Count);
				this.wareHouseWindow.contentBase.updateAllIndex(matList.Count);
				return;
			}else if(chooseContentType ==WHTapContentEnum.Tools){
				this.wareHouseWindow.contentBase.InitPageList();
				this.wareHouseWindow.contentBase.loaded = false;
				this.wareHouseWindow.contentBase.init (toolList.Count);
				this.wareHouseWindow.contentBase.updateAllIndex(toolList.Count);
				return;
			}else if(chooseContentType ==WHTapContentEnum.Books){
				this.wareHouseWindow.contentBase.InitPageList();
				this.wareHouseWindow.contentBase.loaded = false;
				this.wareHouseWindow.contentBase.init (bookList.Count);
				this.wareHouseWindow.contentBase.updateAllIndex(bookList.Count);
				return;
			}

		}
		this.orgtoolButton.toolNum.text="X"+this.orgtoolButton.toolInfo.ToolAmount;
	}

	/// <summary>
	/// The organism tab is always built with 48 cells, whatever the size of `orgList`.
	/// </summary>
	public void RefreshOrgContent(){
		this.wareHouseWindow.contentBase.InitPageList();
		this.wareHouseWindow.contentBase.loaded = false;
		this.wareHouseWindow.contentBase.init (48);
		this.wareHouseWindow.contentBase.updateAllIndex(48);
	}
}
