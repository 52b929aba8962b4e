/*
 * A single warehouse grid cell. On click it registers itself with the shared `WareHouseWinContol`
 * as `orgtoolButton` and opens the plant or tool detail window. If the cell is locked and empty,
 * it prices the unlock, checks gold, optionally asks for confirmation, and requests the new grid;
 * on success it updates local state and rebuilds the 48-cell page. It also lets the detail view
 * step through the controller's `orgList` via `indexleft`, and filters the skill books that can
 * still be learned.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 *WareHouseContentButton 中可能设计仓库中空格子开启的内容
 * 
 * */
public class WareHouseContentButton : NGUI_buttonBase {

	public bool isLock=true;//判断仓库格子是否上锁
	public UITexture ico_UItexture;
	/// <summary>
	/// `DisableIcoInfo` and `EnableIcoInfo` toggle every non-null entry and skip null slots.
	/// </summary>
	public GameObject[] ico_InIco=new GameObject[4];
	public int index;
	//代表在仓库分页列表中的第几格，而不是所有可以开的格子中的第几格
	public int indexleft;
	public OrganismsInfo orgInfo;
	public MyToolInfo toolInfo;

	public UISprite background;
	public UIFilledSprite HPBar;
	public UISprite HPBarBack;
	public UILabel toolName;
	public UILabel toolNum;

	//记录读到的org或tool的信息
	public OrganismsInfo chooseOrg;

	private WareHouseWinContol whWinControl;

	/// <summary>
	/// Set in `DoClickEvent` so that `OnLoadingSuccessEvent` subtracts the same amount that was
	/// checked against the player's gold.
	/// </summary>
	private int cost;

	public void DisableIcoInfo(){
		foreach(GameObject go in ico_InIco){
			if(go!=null){
				go.SetActive(false);
			}
		}
	}
	public void EnableIcoInfo(){
		foreach(GameObject go in ico_InIco){
			if(go!=null){
				go.SetActive(true);
			}
		}
	}

	/**
	 * 订阅点击按钮的事件
	 * 可以弹出查看窗口（植物，道具等），可以点击开启仓库格子
	 **/
	public override void DoClickEvent ()
	{
		base.DoClickEvent ();
		GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
		//拿到这个button再这个表单中点击的区域号
		indexleft = index;
		//拿到这个button对应org和skill的引用
		chooseOrg =orgInfo;



		if (orgInfo != null) {
			whWinControl = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
			if(whWinControl!=null){
				whWinControl.orgtoolButton = this;
				whWinControl.plantDetailWin=GameManager.GetInstance().NGUIManager.OpenWindow<PlantDetailWin>("PVZ_plantDetail");
			}
			
		} else if (toolInfo != null) {
			whWinControl = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
			if(whWinControl!=null){

				whWinControl.orgtoolButton = this;
				GameManager.GetInstance().NGUIManager.OpenWindow<PlantDetailWin> ("PVZ_WindowToolDetail");
			}
			
		} else {
			// An empty cell that is not locked does nothing beyond the click sound.
			if(isLock){
				whWinControl = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
				cost=CalculateOpenGridCost();
				if(cost > GameManager.GetInstance ().PlayerManager.playerInfo.gold_count){
					//就提示没钱
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowGemsChange7"));
				}else{
					//向后台发送请求开启仓库
					if(!whWinControl.isRemind){
						GameManager.GetInstance().WareHouseManager.OpenOrgGridInWareHouse(this.OnLoadingFailEvent,this.OnLoadingSuccessEvent);
					}else{
						Texture2D texture=Resources.Load("PVZ/texture/tool_ico/134") as Texture2D;
						OptionWindow optionWindow=GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
						string text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@node018",cost.ToString(),string.Empty,string.Empty,string.Empty,string.Empty);
						optionWindow.InitOptionWindow(text,null,texture,true,false);
						optionWindow.OnClickOkEvent=()=>{
						GameManager.GetInstance().WareHouseManager.OpenOrgGridInWareHouse(this.OnLoadingFailEvent,this.OnLoadingSuccessEvent);
						};
						// Ticking the dialog's checkbox turns reminders off for the shared
						// controller, which also affects the go-home confirmation.
						optionWindow.OnRemindChooseChangeEvent=this.CancleRemind;
					}
				}
			}
		}
	}

	/// <summary>
	/// Stores the inverse of the checkbox state: `true` (do not remind) sets `isRemind` to `false`.
	/// </summary>
	void CancleRemind (bool isRemind)
	{
		whWinControl.isRemind = !isRemind;
	}

	/// <summary>
	/// The server response `obj` is not read. One grid is added and gold is reduced locally by the
	/// cached `cost`, then the organism page is rebuilt at 48 cells.
	/// </summary>
	void OnLoadingSuccessEvent (object obj)
	{
		GameManager.GetInstance ().WareHouseManager.AddOrgGridAmount(1);
		GameManager.GetInstance().PlayerManager.playerInfo.gold_count = GameManager.GetInstance().PlayerManager.playerInfo.gold_count-cost;
			
			if(whWinControl==null){
				whWinControl = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
			}
			WareHouseWindow tempWindow=whWinControl.wareHouseWindow;
			tempWindow.contentBase.InitPageList();
			tempWindow.contentBase.loaded = false;
			tempWindow.contentBase.init (48);
			tempWindow.contentBase.updateAllIndex(48);
	}
	void OnLoadingFailEvent (object obj)
	{
		Debug.LogError("后台通信失败");
	}


	/**
	 * 点击左右arrow获得下一个或者上一个organims的info
	 * */
	public OrganismsInfo GetNextOrg(){
		Debug.LogError ("index:::::" + index);
		Debug.LogError ("indexleft::::" + indexleft);
		Debug.LogError ("whWinControl.orgList.count:::::" + whWinControl.orgList.Count);
		// An empty list is reloaded from the warehouse before indexing.
		if (whWinControl.orgList.Count == 0) {
			whWinControl.RefreshOrgInfoFromWareHouse();
		}
		// At the end, the position stays put and a banner is shown. Example: with 5 organisms and
		// `indexleft` 4, it returns `orgList[4]`; with `indexleft` 2, it moves to 3 and returns
		// `orgList[3]`.
		if (indexleft == whWinControl.orgList.Count-1) {
			//已经到了最后
			chooseOrg=whWinControl.orgList[whWinControl.orgList.Count-1];
			string warningText=GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius32");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(warningText);
			return whWinControl.orgList[whWinControl.orgList.Count-1];
		}else{
			indexleft++;
			chooseOrg = whWinControl.orgList[indexleft];
			return whWinControl.orgList[indexleft];
		}
	}
	
	public OrganismsInfo GetPreOrg(){
		if (whWinControl.orgList.Count == 0) {
			whWinControl.RefreshOrgInfoFromWareHouse();
		}
		// Mirror of `GetNextOrg`: at index 0 it shows a banner and stays on the first entry;
		// otherwise it steps back one.
		if (indexleft == 0) {
			chooseOrg=whWinControl.orgList[0];
			string warningText=GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius31");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(warningText);
			return whWinControl.orgList[0];
		}else{
			indexleft--;
			chooseOrg = whWinControl.orgList[indexleft];
			return whWinControl.orgList[indexleft];
		}
	}

	/// <summary>
	/// Starts from the books `WareHouseManager` offers for `chooseOrg`. It removes each book whose
	/// skill, looked up by lottery name, shares a group with a skill the organism already has.
	/// </summary>
	public List<MyToolInfo> GetskillBooksList(){
		List<MyToolInfo> temp=GameManager.GetInstance().WareHouseManager.FindLearnSkillBook (chooseOrg);
		List<SkillInfo> skilltemp=chooseOrg.GetOrgSkillInfoList();
		if(chooseOrg.GetOrgSkillInfoList()!=null&&chooseOrg.GetOrgSkillInfoList().Count!=0){
			for(int i=0;i<skilltemp.Count;i++){
				for(int j=0;j<temp.Count;j++){
					SkillInfo skill=GameManager.GetInstance().OrganismManager.GetSkillInfoByToollottery_name(temp[j].GetToolInfo().ToolLotteryName);
					if(skill!=null&&skill.group==skilltemp[i].group){
						temp.Remove(temp[j]);
						// Stepping `j` back after `Remove` re-checks the element that shifted into
						// slot `j`.
						j--;
					}
				}
			}
		}

		return temp;

	}

	/**
	 * 开启开启仓库中的仓位的时候的费用情况
	 * */
	private int CalculateOpenGridCost(){
		int openIndex=GameManager.GetInstance().WareHouseManager.GetOpenedOrgGridAmount();
		// Cost grows by 10000 per opened grid beyond 11. Example: 12 opened gives 10000, 15 gives
		// 40000, and 11 gives 0.
		int cost=(openIndex-11)* 10000;
		return cost;
	}
}
