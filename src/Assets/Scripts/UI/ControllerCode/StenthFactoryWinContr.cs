/*
 * Gathers the warehouse's organisms and tools into lists for the "CompoundWindow" window, keeps
 * the organisms and tools the user has chosen, and patches the visible buttons after an operation
 * instead of reloading everything. RefreshData fills the lists from WareHouseManager. Init or the
 * first OpenWindow runs it once, guarded by isLoad, and Dispose empties every list and resets
 * isLoad so the next open reloads. The button-refresh methods compare against chooseOrgList[0] or
 * chooseToolList[0], so a matching choice must be in place before they run. The parameterless
 * OpenWindow hides the main window and OpenMainWindow shows it again.
 */
using System.Collections.Generic;
using System;
using LitJson;
using UnityEngine;
public class StenthFactoryWinContr:ControlBase
{
	public StrentthMenuBtnType currentMenuType;
	public StrenthButtonType currentButtonType;
	/// <summary>
	/// Organism list and three tool lists, rebuilt from scratch by RefreshData; their counts size
	/// the paged content when it is rebuilt.
	/// </summary>
	public List<OrganismsInfo> orgList = new List<OrganismsInfo>();
	public List<MyToolInfo> useForStrToolList = new List<MyToolInfo>();
	public List<MyToolInfo> exchangeToolList = new List<MyToolInfo>();
	public List<MyToolInfo> fiveToolToolList = new List<MyToolInfo>();
	public OrganismEvolutionRouteInfo evolveInfo;
	public ImproveChangeOrganismNetData evolve_newOrg;
	/// <summary>
	/// Current selections; the refresh methods below only ever read the first element of each.
	/// </summary>
	public List<OrganismsInfo> chooseOrgList = new List<OrganismsInfo>();
	public List<MyToolInfo> chooseToolList= new List<MyToolInfo>();
	public StrenthFactoryWin strenthFactoryWin;
	public SplantToolButton chooseOrgToolBtn; 
	/// <summary>
	/// Set once the lists are loaded so the OpenWindow overloads skip RefreshData; Dispose clears
	/// it.
	/// </summary>
	public bool isLoad;
	public bool isNeedRemind = true;
	public override string GetControlName ()
	{
		return this.GetType ().ToString ();
	}

	/// <summary>
	/// Recreates the list if the field was set to null, so callers of the property never get null.
	/// </summary>
	public List<OrganismsInfo> ChooseOrgList {
		get {
			if (chooseOrgList == null) {
				chooseOrgList = new List<OrganismsInfo> ();
			}
			return chooseOrgList;
		}
	}

	public List<MyToolInfo> ChooseToolList {
		get {
			if (chooseToolList == null) {
				chooseToolList = new List<MyToolInfo> ();
			}
			return chooseToolList;
		}
	}

	/// <summary>
	/// Loads the lists and sets isLoad here, so the first OpenWindow after initialisation does not
	/// load them a second time.
	/// </summary>
	protected override void Init ()
	{
		base.Init ();	
		Debug.LogError ("强化所控制器在初始化");
		Debug.LogError ("Application.dataPath:::" + Application.dataPath);
		Debug.LogError ("Application.persistentDataPath" + Application.persistentDataPath);
		Debug.LogError ("Application.streamingAssetsPath" + Application.streamingAssetsPath);
		Debug.LogError ("Screen.heigh::::::"+Screen.height);
		Debug.LogError ("Screen.width::::::"+Screen.width);
		RefreshData ();
		isLoad = true;
		GameManager.GetInstance ().WindowEventManager.RegisterUIMessage (OnRecieveUIMessageHandle);
	}

	public void OnRecieveUIMessageHandle(NGUIMessage uimessage)
	{
	}



	/// <summary>
	/// Each tool goes through three independent filters and can land in several lists: a tool with
	/// ToolId 14 and ToolType 12 passes both IsStrenthTool and IsFiveTool.
	/// </summary>
	public void RefreshData ()
	{
		Dictionary<int,MyToolInfo> toolList = GameManager.GetInstance ().WareHouseManager.GetToolList ();
		Dictionary<int,OrganismsInfo> orgsList = GameManager.GetInstance ().WareHouseManager.GetOrgList ();
		// Clearing first keeps repeated calls from adding duplicates.
		orgList.Clear ();
		useForStrToolList.Clear ();
		exchangeToolList.Clear ();
		fiveToolToolList.Clear ();
		foreach (int key in orgsList.Keys) {
			orgList.Add (orgsList [key]);
		}
		foreach (int key in toolList.Keys) {
			if (IsStrenthTool (toolList [key])) {
				useForStrToolList.Add (toolList [key]);
			}
		}
		foreach (int key in toolList.Keys) {
			if (IsExchangeTool (toolList [key].ToolId)) {
				exchangeToolList.Add (toolList [key]);
			}
		}
		foreach (int key in toolList.Keys) {
			if (IsFiveTool (toolList [key].GetToolInfo ().ToolType)) {
				fiveToolToolList.Add (toolList [key]);
			}
		}
	}
	/// <summary>
	/// Opens the window every time it is called, then resets to the Org button and evolve menu
	/// before hiding the main window.
	/// </summary>
	public override void OpenWindow ()
	{
		base.OpenWindow ();
		if (!isLoad) {
			RefreshData ();
			isLoad = true;
		}
		strenthFactoryWin = GameManager.GetInstance ().NGUIManager.OpenWindow<StrenthFactoryWin> ("CompoundWindow");
		currentButtonType = StrenthButtonType.Org;
		currentMenuType = StrentthMenuBtnType.evolve;
		CloseMainWindow ();
	}
	/// <summary>
	/// Reuses an open window and only switches menus; currentButtonType and currentMenuType are
	/// left unchanged.
	/// </summary>
	public void OpenWindow (StrentthMenuBtnType strenthMenuType)
	{
		if (!isLoad) {
			RefreshData ();
			isLoad = true;
		}
		if (strenthFactoryWin == null) {
			strenthFactoryWin = GameManager.GetInstance ().NGUIManager.OpenWindow<StrenthFactoryWin> ("CompoundWindow");
		}
		switch (strenthMenuType) {
		case StrentthMenuBtnType.evolve:
			strenthFactoryWin.OnEvolveBtnHandle ();
			break;
		case StrentthMenuBtnType.strenth:
			strenthFactoryWin.OnStrenBtnHandle ();
			break;
		case StrentthMenuBtnType.exchange:
			strenthFactoryWin.OnExchangeBtnHandle ();
			break;
		case StrentthMenuBtnType.compound:
			strenthFactoryWin.OnCompoundBtnHandle ();
			break;
		}
	}

	/// <summary>
	/// Same load-once step, window reuse and menu dispatch as the single-argument overload.
	/// </summary>
	public void OpenWindow (StrentthMenuBtnType strenthMenuType, OrganismsInfo org)
	{
		if (!isLoad) {
			RefreshData ();
			isLoad = true;
		}
		if (strenthFactoryWin == null) {
			strenthFactoryWin = GameManager.GetInstance ().NGUIManager.OpenWindow<StrenthFactoryWin> ("CompoundWindow");
		}
		switch (strenthMenuType) {
		case StrentthMenuBtnType.evolve:
			strenthFactoryWin.OnEvolveBtnHandle ();
			break;
		case StrentthMenuBtnType.strenth:
			strenthFactoryWin.OnStrenBtnHandle ();
			break;
		case StrentthMenuBtnType.exchange:
			strenthFactoryWin.OnExchangeBtnHandle ();
			break;
		case StrentthMenuBtnType.compound:
			strenthFactoryWin.OnCompoundBtnHandle ();
			break;
		}
	}


	private void CloseMainWindow ()
	{
		MainWindowControl mainCtl = GameManager.GetInstance ().UIControlManager.GetControl<MainWindowControl> () as MainWindowControl;
		mainCtl.CloseWindow ();
	}

	public void OpenMainWindow ()
	{
		MainWindowControl mainCtl = GameManager.GetInstance ().UIControlManager.GetControl<MainWindowControl> () as MainWindowControl;
		mainCtl.OpenWindow ();
	}

	/// <summary>
	/// True for ToolId 13 to 17 inclusive, or ToolType 5, or ToolType 27 to 35 inclusive; ToolId 20
	/// with ToolType 30 passes, ToolId 20 with ToolType 6 does not.
	/// </summary>
	private bool IsStrenthTool (MyToolInfo tool)
	{
		if (((tool.ToolId >= 13) && (tool.ToolId <= 17)) || ((tool.GetToolInfo ().ToolType == 5) || ((tool.GetToolInfo ().ToolType >= 27) && (tool.GetToolInfo ().ToolType <= 35)))) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// A tool counts as exchangeable when the exchange manager has an entry for its id.
	/// </summary>
	private bool IsExchangeTool (int exchangeToolId)
	{
		if (GameManager.GetInstance ().ToolExchangeManager.GetToolExchangeInfoByToolId (exchangeToolId) != null) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Range is inclusive, so types 11 through 15 qualify.
	/// </summary>
	private bool IsFiveTool (int type)
	{
		if ((type >= 11) && (type <= 15)) {
			return true;
		}
		return false;
	}



	/// <summary>
	/// Walks the first pageChildCount children of every page and updates the first button matching
	/// the chosen organism or tool, then stops.
	/// </summary>
	public void RefreshContenBtnShow ()
	{
		foreach (GameObject pageOrg in strenthFactoryWin.contentBase.pageList) {
			for (int j = 0; j < strenthFactoryWin.contentBase.pageChildCount; j++) {
				SplantToolButton orgButton = pageOrg.transform.GetChild (j).GetComponent<SplantToolButton> ();
				if (orgButton.orgInfo != null && orgButton.orgInfo.Id == chooseOrgList [0].Id) {
					Debug.LogError ("刷新植物 血量信息");
					if (orgButton.HPBar.gameObject.activeInHierarchy) {
						// Fill is Hp/HpMax, e.g. Hp 30 and HpMax 120 give 0.25; HpMax 0 shows a
						// full bar. Unlike RefreshBtnOrgInfo, the ratio is not capped at 1.
						orgButton.HPBar.fillAmount = decimal.Parse (chooseOrgList [0].HpMax) == 0 ? 1f : (float)(decimal.Parse (chooseOrgList [0].Hp) / decimal.Parse (chooseOrgList [0].HpMax));
					}
					orgButton.orgInfo = GameManager.GetInstance ().WareHouseManager.GetOrgByIDfromWareHouse (orgButton.orgInfo.Id);
					orgButton.DoUnchoose (0);
					return;
				}
				else if (orgButton.toolInfo != null && orgButton.toolInfo.ToolId == chooseToolList [0].ToolId) {
					// Count text has the form "X3": the "X" is stripped, and "3" becomes "X2"
					// below.
					string toolNumText = orgButton.toolNum.text;
					toolNumText = toolNumText.Replace ("X", string.Empty);
					// At "1" the tool's last unit is spent, so the whole paged list is rebuilt
					// from useForStrToolList instead of decrementing.
					if (toolNumText == "1") {
						currentButtonType = StrenthButtonType.UseForStrTool;
						strenthFactoryWin.contentBase.InitPageList ();
						strenthFactoryWin.contentBase.loaded = false;
						strenthFactoryWin.contentBase.init (useForStrToolList.Count);
						strenthFactoryWin.contentBase.updateAllIndex (useForStrToolList.Count);
						return;
					} else {
						orgButton.toolNum.text = "X" + (Convert.ToUInt32 (toolNumText) - 1).ToString ();
						orgButton.toolInfo = GameManager.GetInstance ().WareHouseManager.GetMyToolInfoByIDfromWareHouse (chooseToolList [0].ToolId);
						orgButton.DoUnchoose (1);
					}
				}
			}
		}
	}

	/// <summary>
	/// Copies evolve_newOrg.org onto the matching button's info, swaps the icon by the new pid,
	/// clears the mask and the chosen flag, and recomputes the HP bar.
	/// </summary>
	public void RefreshBtnOrgInfo ()
	{
		foreach (GameObject pageOrg in strenthFactoryWin.contentBase.pageList) {
			for (int j = 0; j < strenthFactoryWin.contentBase.pageChildCount; j++) {
				SplantToolButton orgButton = pageOrg.transform.GetChild (j).GetComponent<SplantToolButton> ();
				if (orgButton.orgInfo.Id == chooseOrgList [0].Id) {
					orgButton.orgInfo.ChangeOrganismInfo (evolve_newOrg.org);
					orgButton.ico.mainTexture = GameManager.GetInstance ().OrganismManager.GetOrginsmIcon (evolve_newOrg.org.pid);
					orgButton.mask.color = new Color (0, 0, 0, 0);
					orgButton.ico.color = new Color (1, 1, 1, 1);
					orgButton.plantchoosed = false;
					if (orgButton.orgInfo.HpMax == "0") {
						orgButton.HPBar.fillAmount = 1;
					} else {
						float restHP = (float)(decimal.Parse (orgButton.orgInfo.Hp) / decimal.Parse (orgButton.orgInfo.HpMax));
						// Ratio is capped at 1: Hp 150 with HpMax 100 gives 1.5, shown as a full
						// bar.
						orgButton.HPBar.fillAmount = restHP > 1 ? 1 : restHP;
					}
					return;
				}
			}
		}
	}

	/// <summary>
	/// Subtracts costNum from the matching button's count: "X5" with costNum 2 becomes "X3". Then
	/// it reloads the tool info and deselects the button.
	/// </summary>
	public void RefreshBtnEchTool (int costNum)
	{
		foreach (GameObject pageOrg in strenthFactoryWin.contentBase.pageList) {
			for (int j = 0; j < strenthFactoryWin.contentBase.pageChildCount; j++) {
				SplantToolButton orgButton = pageOrg.transform.GetChild (j).GetComponent<SplantToolButton> ();
				if (orgButton.toolInfo.ToolId == chooseToolList [0].ToolId) {
					string toolNumText = orgButton.toolNum.text;
					toolNumText = toolNumText.Replace ("X", string.Empty);
					orgButton.toolNum.text = "X" + (Convert.ToUInt32 (toolNumText) - costNum).ToString ();
					orgButton.toolInfo = GameManager.GetInstance ().WareHouseManager.GetMyToolInfoByIDfromWareHouse (chooseToolList [0].ToolId);
					orgButton.DoUnchoose (1);
					return;
				}
			}
		}
	}


	/// <summary>
	/// For Org the paged list is rebuilt, sized to orgList. For FiveTool only the matching button's
	/// count drops by one. Other button types change nothing.
	/// </summary>
	public void RefreshContentInfo ()
	{
		if (currentButtonType == StrenthButtonType.Org) {
			strenthFactoryWin.contentBase.InitPageList ();
			strenthFactoryWin.contentBase.loaded = false;
			strenthFactoryWin.contentBase.init (orgList.Count);
			strenthFactoryWin.contentBase.updateAllIndex (orgList.Count);
		}
		if (currentButtonType == StrenthButtonType.FiveTool) {
			foreach (GameObject pageOrg in strenthFactoryWin.contentBase.pageList) {
				for (int j = 0; j < strenthFactoryWin.contentBase.pageChildCount; j++) {
					SplantToolButton orgButton = pageOrg.transform.GetChild (j).GetComponent<SplantToolButton> ();
					if (orgButton.toolInfo.ToolId == chooseToolList [0].ToolId) {
						string toolNumText = orgButton.toolNum.text;
						toolNumText = toolNumText.Replace ("X", string.Empty);
						orgButton.toolNum.text = "X" + (Convert.ToUInt32 (toolNumText) - 1).ToString ();
						orgButton.toolInfo = GameManager.GetInstance ().WareHouseManager.GetMyToolInfoByIDfromWareHouse (chooseToolList [0].ToolId);
						orgButton.DoUnchoose (1);
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Drops both selections; the item lists stay loaded.
	/// </summary>
	public void ClearCtrlChooseList ()
	{
		chooseOrgList.Clear ();
		chooseToolList.Clear ();
	}

	/// <summary>
	/// Resetting isLoad makes the next OpenWindow call RefreshData again.
	/// </summary>
	public override void Dispose ()
	{
		base.Dispose ();
		orgList.Clear ();
		useForStrToolList.Clear ();
		exchangeToolList.Clear ();
		fiveToolToolList.Clear ();
		chooseOrgList.Clear ();
		chooseToolList.Clear ();
		isLoad = false;
	}
		

}
