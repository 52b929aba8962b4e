using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 控制我的植物窗口显示以及 我的植物 控制器 
/// </summary>
public class GardenMyPlantsWindow : pvz_monobase {

	/// <summary>
	/// 我的植物显示区域
	/// </summary>
	public UIGrid   			myPlant_offset;

	/// <summary>
	/// The myPlant_offset object.
	/// </summary>
	public GameObject 			myPlant_offsetObj;

	public	GameObject			warehouseOrgTemplate;

	/// <summary>
	/// orgid  in  the warehouse panel
	/// </summary>
	private List<int>			orgsInGardenWareHouseWin;

	/// <summary>
	/// 当前的GardenWindow控制器
	/// </summary>
	private GardenWindow		gardenwin;

	/// <summary>
	/// 初始化我的植物可用的 信息
	/// </summary>
	/// <param name="gardenWin"></param>
	public void	InitPlantsWareHouseWindow(GardenWindow gardenWin){
		// Runs once per instance: later calls return early, so a different GardenWindow passed in
		// afterwards is ignored.
		if(gardenwin != null)
		    return;
		gardenwin = gardenWin;
		if(orgsInGardenWareHouseWin == null)
		{
			orgsInGardenWareHouseWin = new List<int>();
		}
		// Fills the list right away, so the window is populated as soon as it is initialised.
		UpdatePlantsInWareHouseWindow();
	}

	/// <summary>
	/// 更新 我的植物 列表信息
	/// </summary>
	public void	UpdatePlantsInWareHouseWindow(){
		List<int> orgs = GameManager.GetInstance ().WareHouseManager.GetOrgIdsNotInGarden ();
		foreach(int oid in orgs)
		{
			// Only ids not shown yet get a new entry, so repeated updates never duplicate plants.
			// Ids that leave the source list are not removed here; RemovePlantsWareHOuseWindow
			// does that.
			if(!orgsInGardenWareHouseWin.Contains(oid)){
				GameObject warehouseOrg = Instantiate(warehouseOrgTemplate) as GameObject;
				
				warehouseOrg.transform.parent = myPlant_offsetObj.transform;
				warehouseOrg.transform.localPosition = Vector3.zero;
				warehouseOrg.transform.localScale		 = Vector3.one;
				
				warehouseOrg.gameObject.SetActive (true);
				// The object name is the plant id as text, and RemovePlantsWareHOuseWindow finds
				// the entry by this name.
				warehouseOrg.name = oid.ToString();
				
				GardenMyPlantContent content = warehouseOrg.GetComponent<GardenMyPlantContent> ();
				content.InitMyPlants(oid,this,gardenwin);
				content.setFatherWindow(gardenwin);
				orgsInGardenWareHouseWin.Add(oid);
			}
		}
		// Asks the UIGrid to lay out its children again on its next update, including the new
		// entries.
		myPlant_offset.repositionNow	= true;
	}

	/// <summary>
	/// 从 我的植物 列表 移除
	/// </summary>
	/// <param name="oid">移除植物id</param>
	public void 	RemovePlantsWareHOuseWindow(int oid){
		for(int i=0;i<myPlant_offsetObj.transform.childCount;i++){
			if(oid.ToString() == myPlant_offsetObj.transform.GetChild(i).name){
				orgsInGardenWareHouseWin.Remove (oid);
				GameObject go = myPlant_offsetObj.transform.GetChild(i).gameObject;
				// Destroy only takes effect at the end of the frame, so the entry is detached
				// first to keep the grid reposition from still counting it.
				go.transform.parent = null;
				Destroy(go);
				myPlant_offset.repositionNow = true;
				break;
			}
		}
	}
}
