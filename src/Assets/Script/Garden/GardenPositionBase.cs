/*
 * Runs one garden's cell grid, where a cell's index is row*6+column over three rows. In the
 * player's own garden, plants go in columns 4–5; in a friend's garden, they go in columns 0–3,
 * limited by that friend's grade. A drop works in two steps. During a drag, MoveOrgInGarden
 * raycasts to find a cell, recolours it and stores it in putCellId. On release, PutOrgInGardenCell
 * asks the server to place the plant there. A two-cell plant fills its cell and the cell to the
 * right, which is marked as a part cell. The class also opens and closes the tip panel and the
 * function buttons for a cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class GardenPositionBase : pvz_monobase {
	
	/// <summary>
	/// Indexed as position_y*6+position_x.
	/// </summary>
	public 	List<GardenPositionCell> 		gardenCell; 
	/// <summary>
	/// 好友花园的父节点物体
	/// </summary>
	public  Transform					 FriendGardenRoot;
	
	/// <summary>
	/// 自己花园的父节点物体
	/// </summary>
	public  Transform							 SelfGardenRoot;
	
	/// <summary>
	/// Compared against the player's ID to tell the player's own garden from a friend's.
	/// </summary>
	private int 							 gardenId;
	
	/// <summary>
	/// 植物功能按钮
	/// </summary>
	public 	GameObject							 OrgFunctionButtonRoot;
	
	/// <summary>
	/// 植物信息显示
	/// </summary>
	public  GardenOrgTips						 GardenOrgTipsControl;
	
	private GardenWindow						 gardenWin;
	
	/// <summary>
	/// 移动植物时 对应的植物Cell  Id
	/// </summary>
	private int							     putCellId = -1;
	
	/// <summary>
	/// 如果是好友的花园那么保存 下载的好友的 等级
	/// </summary>
	private int							     friendGrade = -1;
	
	private GardenOrgFunctionControl		 orgFunctionButtonControl;
	
	/// <summary>
	/// Cells turned red during the last drag step; the next MoveOrgInGarden call restores them
	/// before testing again.
	/// </summary>
	private int								 lastCellId  = -1;
	
	private int								 lastCellIdPart = -1;
	
	/// <summary>
	/// True while cell backgrounds are shown for placing, and function buttons are blocked during
	/// that time.
	/// </summary>
	private bool							 isSettingOrgPosition;
	
	public void SetParentRootInGarden(GardenPlantTemplate movePlant){
		if(gardenId == GameManager.GetInstance().PlayerManager.playerInfo.player_ID){
			movePlant.gameObject.transform.parent = SelfGardenRoot;
		}
		else
		    movePlant.gameObject.transform.parent = FriendGardenRoot;
		
		// Moves the plant to the mouse in world space with z at -100.
		Vector2 pos = GameManager.GetInstance().NGUIManager.GetMousePosition();
		movePlant.gameObject.transform.position = new Vector3(pos.x,pos.y,-100);
		movePlant.gameObject.transform.localScale = Vector3.one;
		
		Debug.LogError("movePlant::::::::::::" + movePlant.name);
		Debug.LogError("                parent::" + SelfGardenRoot.name + "  " + FriendGardenRoot.name);
	}
	
	/// <summary>
	/// 返回当前参观的花园的所有可以浇水的植物
	/// </summary>
	/// <returns>The all can water org identifiers.</returns>
	public List<int> GetAllCanWaterOrgIds(){
		List<int> orgids = new List<int>();
		foreach(GardenPositionCell cell in gardenCell)
		{
			int orgid	 = cell.GetCanWaterOrg();
			// Cells that report 0 or a negative id are left out.
			if(orgid > 0)
			   orgids.Add(orgid);
		}
		
		return orgids;
	}
	
	/// <summary>
	/// 重置已经浇过水的植物的状态
	/// </summary>
	/// <param name="waterBackData">Water back data.</param>
	public void ResetOrgWaterState(List<WaterFinishData> waterBackData){
		foreach(GardenPositionCell cell in gardenCell)
		{
			// Every record is passed to every cell, and each cell decides whether the record
			// applies to it.
			foreach(WaterFinishData wdata in waterBackData)
			{
				cell.ResetOrgWaterState(wdata);
			}
		}
	}
	
	/// <summary>
	/// Returns the first cell that fits, scanning rows top to bottom, or -1 if none fits. The own
	/// garden tries 4, 5, 10, 11, 16, 17 and a friend's garden tries 0–3, 6–9, 12–15. No colours
	/// change, but a failed test still writes lastCellId.
	/// </summary>
	private int FindAvaibleGardenOrgCell(int oid){
		OrganismsInfo	orgInfo	= GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(oid);
		int width		= orgInfo.GetOrganismBaseInfo().GridNum;		
		if(gardenId == GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
		{
			for(int j=0;j<3;j++)
			{
				for(int i=4;i<=5;i++)
				{
					int cellId = j*6+i;
					if(CheckCanPutInMoveOrg(cellId,width,false))
						return cellId;
				}
			}
		}
		else
		{
			for(int j=0;j<3;j++)
			{
				for(int i=0;i<4;i++)
				{
					int cellId	= j*6+i;
					if(CheckCanPutInMoveOrg(cellId,width,false))
						return cellId;
				}
			}
		}
		return -1;
	}
	

	/// <summary>
	/// With isDrag false a cell is found automatically; with isDrag true the putCellId stored by
	/// the last MoveOrgInGarden is used. For example, putCellId 10 sends posX 4, posY 1.
	/// </summary>
	public void PutOrgInGardenCell(int orgId,bool isDrag,System.Action onPutScuessEvent,System.Action onPutFailEvent){

		UserGradeInfo playerlimitInfo	    = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(GameManager.GetInstance().PlayerManager.playerInfo.level) ;
		List<int>     orgIds = GameManager.GetInstance().WareHouseManager.GetOrgIdsInGarden();
		if(orgIds != null){
			// When the garden already holds the player's level limit, the drop fails and all drag
			// state is reset.
			if(playerlimitInfo.GardenOrganismMaxCount <= orgIds.Count){
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden008"));
				if(onPutFailEvent != null)
					onPutFailEvent();
				putCellId = -1;
				lastCellId  = -1;
				lastCellIdPart = -1;
				return;
			}
		}
		
		if(!isDrag)
		   putCellId	 = FindAvaibleGardenOrgCell(orgId);
		
		if(putCellId >= 0)
		{
			GardenWindowControl gardenWin = GameManager.GetInstance().UIControlManager.GetControl<GardenWindowControl>() as GardenWindowControl;
			int posX = putCellId%6;
			int posY = putCellId/6;

			Debug.LogError("put the putCellId::" + putCellId);
			gardenWin.RequestPutOrgInGardenCell(gardenId,orgId,posX,posY,
			                                    delegate(object obj){
				GardenOrgInfo gardinfo 		   = obj as GardenOrgInfo;
				OrganismsInfo orginfo 		   = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(orgId);
				// On server success the warehouse record gets the garden and position, and the
				// reply is filled in from local stats before the cell shows it.
				orginfo.GardenID			   = gardenId;
				orginfo.GardenPosition		   = new Vector2(posX,posY);
				
				gardinfo.hp_max			       = orginfo.HpMax;
				gardinfo.ow_id				   = GameManager.GetInstance().PlayerManager.playerInfo.player_ID;
				gardinfo.soul				   = orginfo.Soul;
				gardinfo.fighting			   = orginfo.Power;
				gardinfo.position_x            = posX;
				gardinfo.position_y			   = posY;
				gardinfo.grade				   = orginfo.Grade;
				
				gardenCell[putCellId].PutOrgInGardenCell(gardinfo,this,true);
				
				if(orginfo.GetOrganismBaseInfo().GridNum == 2){
					// putCellId+1 is the same index as position_x+position_y*6+1: the right
					// neighbour becomes unplaceable and is marked as part of this plant, if it is
					// in range.
					if(gardenCell.Count > (gardinfo.position_x + gardinfo.position_y * 6  +1) ){
						gardenCell[putCellId+1].SetIsCanPutState(false);
						gardenCell[gardinfo.position_x + gardinfo.position_y * 6  +1].SetPartCell(true);
					}
				}
				
				if(onPutScuessEvent != null)
				   onPutScuessEvent();

				// Reset so the next drag starts with no target and no cells to restore.
				putCellId = -1;
				lastCellId  = -1;
				lastCellIdPart = -1;
			},delegate(object obj){
				Debug.LogError("put the place is server  errror...");
				if(onPutFailEvent != null)
				   onPutFailEvent();
				putCellId = -1;
				lastCellId  = -1;
				lastCellIdPart = -1;
			});
		}
		else
		{
			if(!isDrag)
			   GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden006"));
			Debug.LogError("put the place is errror..." + putCellId);
			if(onPutFailEvent != null)
			{
				onPutFailEvent();
			}
			// Only putCellId is reset here; lastCellId and lastCellIdPart remain, so the next
			// MoveOrgInGarden call restores those backgrounds.
			putCellId = -1;
		}
	}
	
	public void HideGardenOrgFunctionButtons(GameObject go,System.Action onHideComplete){
		// Stays null until function buttons have been shown once.
		if(orgFunctionButtonControl != null)
		{
			orgFunctionButtonControl.HideFunctionButtons(go,onHideComplete);
		}
	}
	
	public void ShowGardenOrgTips(GardenOrgInfo orgInfo,GardenPositionCell gardenCell){
		if(GardenOrgTipsControl.InitTipsPanel(orgInfo,gardenCell))
		{
			GardenOrgTipsControl.ShowTips();
		}
	}
	
	public void HideGardenOrgTips(System.Action OnHideTipsComplete){
		if(GardenOrgTipsControl != null)
		{
			GardenOrgTipsControl.HideTips(OnHideTipsComplete);
		}
	}
	
	public void ShowGardenOrgFuntionButtons(GardenPositionCell cell,System.Action onFinishShowGadenOrgFunction){
		// Buttons are not shown while cells are in placing mode; otherwise the control is set up
		// again and rebound to this cell each time.
		if(isSettingOrgPosition)
		   return;
		OrgFunctionButtonRoot.SetActive(true);
		orgFunctionButtonControl = OrgFunctionButtonRoot.GetComponent<GardenOrgFunctionControl>();
		orgFunctionButtonControl.InitGardenOrgFunctionButtons(cell);
		orgFunctionButtonControl.BindFunction(cell,gardenWin);
		if(onFinishShowGadenOrgFunction != null)
		   onFinishShowGadenOrgFunction();
	}
	
	/// <summary>
	/// In a friend's garden, columns 0–3 are counted row by row. Cells past GardenFriendLandCount
	/// are shown locked and marked as part cells. With a count of 6, cells 0–3, 6 and 7 are open,
	/// and 8, 9 and 12–15 are locked.
	/// </summary>
	public void SetGardenCellsBgIsVisiable(bool isVisiable){
		
		isSettingOrgPosition	= isVisiable;
		
		if(gardenId == GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
		{
			for(int i=0;i<3;i++)
			{
				if(isVisiable)
				{
				   gardenCell[i * 6 + 4].ShowCellBg ();
				   gardenCell[i * 6 + 5].ShowCellBg ();
				}
				else
				{
					gardenCell[i * 6 + 4].HideCellBg();
					gardenCell[i * 6 + 5].HideCellBg();
				}
			}
		}
		else
		{
			UserGradeInfo playerlimitInfo	    = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(friendGrade) ;
			int			Index				= 0;
			for(int i=0;i<3;i++)
			{
				for(int j=0;j<4;j++)
				{
					if(isVisiable)
					{
						Index++;
						if(Index > playerlimitInfo.GardenFriendLandCount){
						   gardenCell[i * 6 + j].ShowCellBg(false);
						   gardenCell[i * 6 + j].SetPartCell(true);
						}
						else
						{
							Debug.LogError("cell  the index:::" + (i*6 +j));
						    gardenCell[i * 6 + j].ShowCellBg();
						}
					}
					else
					{
						gardenCell[i * 6 + j].HideCellBg();
					}
				}
			}
		}
	}

	/// <summary>
	/// The plant follows the mouse, and a ray from its pot finds the cell underneath. The red marks
	/// from the previous step are cleared first. A fitting cell snaps the plant to that cell and
	/// becomes putCellId.
	/// </summary>
	public void MoveOrgInGarden(GardenPlantTemplate movePlant,int pid){
		if(movePlant == null)
		{
			Debug.LogError("movePlant is null.......");
			return;
		}
		
		Vector2 pos = GameManager.GetInstance().NGUIManager.GetMousePosition();
		movePlant.gameObject.transform.position = new Vector3(pos.x,pos.y,0);
		// World placement first, then local z set to -100 so the plant sits in front of the cells.
		movePlant.gameObject.transform.localPosition = new Vector3(movePlant.gameObject.transform.localPosition.x,movePlant.gameObject.transform.localPosition.y,-100);
		
		Ray ray = new Ray(movePlant.FlowerPot.transform.position,Vector3.forward);
		if(lastCellId > -1)
		{
			ReCoverCellBg(lastCellId);
			lastCellId = -1;
		}
		
		if(lastCellIdPart > -1)
		{
			ReCoverCellBg(lastCellIdPart);
			lastCellIdPart	   = -1;
		}
		
		
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit,10000))
		{
			
			if(hit.collider.name.Contains("cellBG")){
				// Collider names carry the cell index, so "cellBG10" gives 10.
				int currentCellId = System.Convert.ToInt32(hit.collider.name.Replace("cellBG",string.Empty));
				Debug.LogError("hit collider:::" + hit.collider.name);
				int orgGrid	 = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(pid).GridNum;
				if(CheckCanPutInMoveOrg(currentCellId,orgGrid,true))
				{
					putCellId   = currentCellId;
					movePlant.gameObject.transform.localPosition	= gardenCell[currentCellId].transform.localPosition;
				}
				else
				{
					Debug.LogError("there exist org::::");
					putCellId 	= -1;
				}
			}
			else
			{
				// A hit on anything else clears the target; no hit at all leaves putCellId
				// unchanged.
				putCellId  = -1;
			}
		}
	}
	
	
	public void CallBackCurrentOrg(int oid){
		foreach(GardenPositionCell cel in gardenCell )
		{
			if(cel.CheckOrgIsInCell(oid)){
				if(cel.IsTwiceOrg())
				{
					// For a two-cell plant, the right neighbour's part mark is cleared before the
					// plant is removed.
					gardenCell[cel.GetCurrentCellIndex()+1].SetPartCell(false);
				}
				cel.CallBackOrg(oid);
			}
		}
	}
	
	private void SetGardenCellNotAvailble(int currentCellId)
	{
		gardenCell[currentCellId].SetIsCanPutState(false);
	}
	
	private void ReCoverCellBg(int lastCell)
	{
		// Only free cells go back to the placeable colour; occupied cells keep their state.
		if(gardenCell[lastCell].CheckIsAviable())
		   gardenCell[lastCell].SetIsCanPutState(true);
	}
	
	/// <summary>
	/// Returns whether a plant of the given width fits at the cell. On failure it records
	/// lastCellId (and lastCellIdPart for width 2) for later restoring, and it recolours only when
	/// asked.
	/// </summary>
	private bool CheckCanPutInMoveOrg(int currentCellId,int orgWidth,bool needChangeBgColor)
	{
		bool isOrgCanPut	= false;
		if(orgWidth == 1)
		{
			isOrgCanPut = gardenCell[currentCellId].CheckIsAviable();

			if(needChangeBgColor)
				gardenCell[currentCellId].SetIsCanPutState(isOrgCanPut);	

			if(!isOrgCanPut)
			{
				lastCellId = currentCellId;
			}
		}
		else
		{
			switch (currentCellId)
			{
			// Width-2 plants are always refused at 3, 9 and 15 (the last friend column) and at 5,
			// 11 and 17 (the end of a row).
			case 3:
				if(needChangeBgColor){
					gardenCell[currentCellId].SetIsCanPutState(false);	
				}
				isOrgCanPut	= false;
				lastCellId = currentCellId;
				break;
			case 5:
				if(needChangeBgColor){
					gardenCell[currentCellId].SetIsCanPutState(false);	
				}
				isOrgCanPut	= false;
				lastCellId = currentCellId;
				break;
			case 9:
				if(needChangeBgColor){
					gardenCell[currentCellId].SetIsCanPutState(false);	
				}
				isOrgCanPut	= false;
				lastCellId = currentCellId;
				break;
			case 11:
				if(needChangeBgColor){
					gardenCell[currentCellId].SetIsCanPutState(false);	
				}
				isOrgCanPut	= false;
				lastCellId = currentCellId;
				break;
			case 15:
				if(needChangeBgColor){
					gardenCell[currentCellId].SetIsCanPutState(false);	
				}
				isOrgCanPut	= false;
				lastCellId = currentCellId;
				break;
			case 17:
				if(needChangeBgColor){
					gardenCell[currentCellId].SetIsCanPutState(false);	
				}
				isOrgCanPut	= false;
				lastCellId = currentCellId;
				break;
			default:
				// Both the cell and its right neighbour must be free.
				if(gardenCell[currentCellId].CheckIsAviable() && gardenCell[currentCellId+1].CheckIsAviable())
				{
					Debug.LogError("cell " + currentCellId + "    " + (currentCellId+1) + "   IsAviable");
					
					if(needChangeBgColor)
					{
						gardenCell[currentCellId].SetIsCanPutState(true);
						gardenCell[currentCellId+1].SetIsCanPutState(true);
					}
					isOrgCanPut	= true;
				}
				else
				{
					isOrgCanPut	= false;
					lastCellId = currentCellId;
					lastCellIdPart = currentCellId + 1;
					if(needChangeBgColor)
					{
						gardenCell[currentCellId].SetIsCanPutState(false);
						gardenCell[currentCellId+1].SetIsCanPutState(false);
					}
				}
				break;
			}
		}
		
		return isOrgCanPut;
	}

	private GardenPositionCell GetGardenCellAtPosition(int posX,int poxY){
		// Turns coordinates into an index and gives null when the list is null or the index is out
		// of range.
		int cellId	= posX + poxY * 6;
		if(gardenCell != null)
			if(gardenCell.Count > cellId)
		{
			return gardenCell[cellId];
		}
		return null;
	}

	/// <summary>
	/// 加载当前花园的植物信息
	/// </summary>
	/// <param name="gardenInfo">花园的详细信息</param>
	public void LoadOrgInGarden(GardenIndex gardenInfo,GardenWindow gardenWin){
		// Stores the window and garden id and keeps friendGrade only for a friend's garden. It
		// then clears every cell and places each plant. A two-cell plant's right neighbour is
		// marked first, and positions outside the list are skipped.
		this.gardenWin				= gardenWin;
		gardenId					= gardenInfo.gid;
		if(gardenInfo.gid != GameManager.GetInstance().PlayerManager.playerInfo.player_ID){
			friendGrade				= gardenInfo.grade;
		}
		else
		   friendGrade				= -1;
		
		foreach(GardenPositionCell cell in gardenCell){
			cell.ClearCell();
		}
		
		foreach(GardenOrgInfo info in gardenInfo.gorganism)
		{
			GardenPositionCell	positionCell	 = GetGardenCellAtPosition(info.position_x,info.position_y);
			if(positionCell != null)
			{
				if(GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(info.pid).GridNum == 2)
					if(gardenCell.Count > (info.position_x + info.position_y * 6 + 1) ){
					   gardenCell[info.position_x + info.position_y * 6 + 1].SetPartCell(true);
				}
				positionCell.PutOrgInGardenCell(info,this,false);
			}
		}
		

	}
}
