/*
 * One warehouse plant entry in the garden window that the player can either tap or drag into the
 * garden. A quick tap, under 0.4 s after the press, places the organism directly. A drag that is
 * not mostly horizontal spawns a template through GardenWindowControl and moves it through
 * gardenPosition, and on release tries to put it in a cell. OnPress, OnDrag and DoClickEvent share
 * dragState, pressTime and plantTemp, and the success and failure callbacks both end in
 * DragErrorHandle, which destroys the template and calls ShowMyOrgContent(false).
 */
using UnityEngine;

public class GardenMyPlantContent : NGUI_buttonBase {
	
	public UITexture plantIcon;
	public UILabel plantLevel;
	public UISlider palntBloodBar;
	
	private GardenPlantTemplate plantTemp;
	
	private int oid;
	private int pid;
	private bool isPress ;
	private GardenMyPlantsWindow myPlantsPanel;
	public Transform closeBtn;
	private float pressTime;
	//是否是拖拽状态   -1不是   0判断是不是拖拽  1 是拖拽状态
	private int dragState;

	private GardenWindow gardenWin;

	public override void DoClickEvent ()
	{
		base.DoClickEvent ();
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		// A press held longer than 0.4 s is treated as a drag attempt rather than a tap, so no
		// placement is made.
		if(Time.realtimeSinceStartup - pressTime >0.4f)
		{
			return;
		}
		gardenWin.gardenPosition.PutOrgInGardenCell(oid , false , () => {
			myPlantsPanel.RemovePlantsWareHOuseWindow(oid);
			DragErrorHandle();
			NGUIMessage m=new NGUIMessage();
			m.ExtralMessage="Garden_PutPlantSucess";
			m.windowMessageType=message_type.BUTTON_ButtonCLICK;
			GameManager.GetInstance().WindowEventManager.DispatchMessage(m);
		},() => {
			DragErrorHandle();
		});
	}
	
	public  void InitMyPlants(int oid,GardenMyPlantsWindow myPlantsPanel,GardenWindow gardenWindow)
	{
		this.gardenWin=gardenWindow;
		this.myPlantsPanel=myPlantsPanel;
		this.oid = oid;
		
		OrganismsInfo organismsInfo = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(oid);
		Texture2D iconTexture2D = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(organismsInfo.Pid);
		pid = organismsInfo.Pid;
		if(iconTexture2D != null){
			plantIcon.mainTexture = iconTexture2D;
			plantLevel.text = "Lv."+organismsInfo.Grade.ToString();
			float value;
			// Guards the division, because decimal division by zero throws; a zero HpMax shows an
			// empty bar. Example: Hp "50" and HpMax "200" give 0.25.
			if(decimal.Parse(organismsInfo.HpMax)==0)
			{
				value=0;
			}
			else{
				value=(float)(decimal.Parse(organismsInfo.Hp)/decimal.Parse(organismsInfo.HpMax));
			}
			palntBloodBar.sliderValue = value;
		}else{
			Debug.LogError("植物图片为空！");
		}
	}
	
	private GardenPlantTemplate CreateOrgTemplate()
	{
		
		GardenWindowControl control=GameManager.GetInstance().UIControlManager.GetControl<GardenWindowControl>() as GardenWindowControl;
		      
		return	control.CreatePlantTemplate();
	}
	
	private void OnDrag(Vector2 delta){
		GetComponent<UIDragPanelContents> ().enabled = true;
		// While deciding, a drag whose horizontal move exceeds four times the vertical one is left
		// to the scroll panel. For example, delta (10, 2) scrolls because 10 > 8, while (3, 2)
		// starts a plant drag.
		if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y*4) && dragState == 0)
		{
			dragState = -1;
			Debug.LogError("drag ovaer................"+dragState);
		}
		if(dragState == -1){
			return;
		}
		if(dragState == 0){
			GetComponent<UIDragPanelContents> ().enabled = false;
			if(plantTemp == null){
				// stickyPress keeps the press routed to this widget while the template is moved
				// over other widgets.
				UICamera.current.stickyPress = true;
				plantTemp  = CreateOrgTemplate();
				Debug.LogError("InitPlantTemplateInfo.............");
				plantTemp.InitPlantTemplateInfo(oid);
				plantTemp.ShowPlantBG();
				gardenWin.gardenPosition.SetParentRootInGarden(plantTemp);
				gardenWin.HideGardenWareHouse();
			}
			dragState = 1;
			// If the finger was already lifted before this drag event, the new template is
			// discarded at once.
			if(!isPress)
			{
				DragErrorHandle();
			}
		}else{
			if(plantTemp.transform.parent != null)
			{
				// Cancels the drag when the next position would go beyond half the screen width
				// plus 300 on either side, or beyond half the screen height vertically.
				if(plantTemp.transform.localPosition.x+delta.x < -(Screen.width/2+300) || plantTemp.transform.localPosition.x + delta.x > Screen.width/2+300 )
				{
					Debug.LogError("move pos:::::::::::::::::::::::::::::::"+(plantTemp.transform.localPosition.x+delta.x) + "   Screen.width / 2::" + (Screen.width / 2 + 200));
					DragErrorHandle();
					return;
				}
				if(plantTemp.transform.localPosition.y + delta.y > Screen.height/2 || plantTemp.transform.localPosition.y + delta.y < -Screen.height/2 )
				{
					DragErrorHandle ();
					return;
				}
			}
			gardenWin.gardenPosition.MoveOrgInGarden (plantTemp,pid);
		}
	}
	
	private void OnPress(bool isDown){
		isPress=isDown;
		if(!isDown)
		{
			UICamera.current.stickyPress = false;
		}
		else
		{
			pressTime=Time.realtimeSinceStartup;
		}
		if (!isDown && dragState == 1) {
			Debug.LogWarning("PutOrgInGardenCell----");
			// The placement request is issued before the release check below tears the template
			// down.
			gardenWin.gardenPosition.PutOrgInGardenCell (oid , true, () => {
				myPlantsPanel.RemovePlantsWareHOuseWindow(oid);
				DragErrorHandle();
			},() => {
				DragErrorHandle();
			});
		}
		if (!isDown && plantTemp != null) {
			DragErrorHandle ();
		}
		if(isDown && dragState == -1){
			dragState = 0;
		}
	}
	
	private void DragErrorHandle(){
		dragState = -1;
		if(plantTemp != null){
			Destroy(plantTemp.gameObject);
			plantTemp = null;
			Debug.LogError("-------ShowMyOrgContent false--------------");
			gardenWin.ShowMyOrgContent(false);
		}else{
			Debug.LogWarning("plantTemp.... is null");
		}
	}
}
