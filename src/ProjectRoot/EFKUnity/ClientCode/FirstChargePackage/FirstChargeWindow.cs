/*
 * Shows the first-charge package: one reward entry per award and a claim button whose sprite name
 * records whether the award can be claimed. init builds the button and the award list from the
 * control's info reply. A claim reply then adds each award to the warehouse, hides the button,
 * dispatches a warehouse message and re-requests the package info.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FirstChargeWindow : NGUI_windowBase {

	public GameObject  PlantAim;
	
	public UITexture PlantIcon;
	
	public UIButton ChargeBtn;
	
	public UIButton GetAward;
	
	public UISprite plantQuality;
	
	public FirstChargeControl firstChargeCon;
	
	public FirstChargeInfo firstChargeInfo;
	
	public FirstChargeAwardInfo firstChargeAwardInfo;

	public FirstChargeAward firstChargeAward;
	
	public GameObject plantParent;
	
	/// <summary>
	/// Maps the award index (0 to n-1) to its award info; built by initAward and read by getAward.
	/// </summary>
	private Hashtable hash;
	
	public UITable buttomTable;
	
	public Dictionary<int,FirstChargeAwardInfo> awardDic;

	public GameObject plantAimParent;
	
	public void init (FirstChargeInfo firstChargeInfoFormCon)
	{
		firstChargeCon = GameManager.GetInstance().UIControlManager.GetControl<FirstChargeControl>() as FirstChargeControl;
		firstChargeInfo = firstChargeInfoFormCon;
		initBtn ();
		initAward ();
		
	}
	
	public void initChargeAward (FirstChargeAward firstChargeAwardCon)
	{
		firstChargeAward = firstChargeAwardCon;
		getAward ();
	}
	
	public  void initBtn ()
	{
		
		if (firstChargeInfo != null) {
			// info 1 greys the button, 2 greys and hides it, 3 makes it claimable; any other value
			// leaves the button unchanged.
			switch (firstChargeInfo.info) {
			case 1://可以购买
				
				GetAward.GetComponentInChildren<UISprite>().spriteName = "GrayButton";
				
				break;
				
			
			case 2://不可以购买
				
				GetAward.GetComponentInChildren<UISprite>().spriteName = "GrayButton";
			    
				GetAward.gameObject.SetActive(false);
				
			
				break;
				
			case 3://可以领取奖励
				GetAward.GetComponentInChildren<UISprite>().spriteName = "PopupBtn2";
				// Only this case enables the collider, which the GetAwareBtn handler requires
				// before it sends a claim.
				GetAward.collider.enabled = true;
				
				break;
			}
			
		} else {
			Debug.LogError ("firstChargeInfo 变量 没有被实例化！");
		}
	}
	
	public void initAward (){
		
		
		if (firstChargeInfo != null) {
			NGUIManager.ClearUITable(buttomTable);
			hash = new Hashtable();
			// An empty award list creates no items and leaves firstChargeAwardInfo unchanged.
			for (int i = 0; i < firstChargeInfo.award.Count; i++) {
				
				GameObject go =  GameManager.GetInstance().NGUIManager.CreateNGUIWindow ("FirstChargePlant");
				go.transform.parent = plantParent.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.GetComponent<FirstChargeAwardUI>().initPlantUI(firstChargeInfo.award[i]);
				// Keys are consecutive ints from 0, which getAward depends on when it reads
				// hash[i].
				hash.Add(i,firstChargeInfo.award[i]);
				
				if(i == 0){
					
				 	firstChargeAwardInfo = firstChargeInfo.award[i];
				}
				
			}
			
			buttomTable.repositionNow = true;
			
			Texture2D iconTexture = GameManager.GetInstance().ToolManager.GetIconByImgID(497);
			PlantIcon.mainTexture = iconTexture;
			
			
		} else {
			Debug.LogError ("firstChargeInfo 变量 没有被实例化！");
		}
	}
	
	//按钮声音
	private void addSoundForBtn()
	{
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
	}
	
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);


		switch (gameObjName) {
		case "CloseBtn":
		    addSoundForBtn();
			HideWindow (true);
			
			openMainWindow();
			break;
			
		case "ChargeBtn":
			addSoundForBtn();
			TitleWindowControl titleControl = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl; 
			titleControl.ChargeMoneyWindow();
			
			break;
			
		case "GetAwareBtn":
				// A claim is sent only when the collider is enabled and the sprite is "PopupBtn2";
				// the grey sprite only plays a different sound.
				if(GetAward.collider.enabled){
					if (GetAward.GetComponentInChildren<UISprite>().spriteName == "PopupBtn2") {
						GameManager.GetInstance().AudioManager.AddSound ("button_normal");
						firstChargeCon.GetFirstChargeAward ();
				} else if (GetAward.GetComponentInChildren<UISprite> ().spriteName == "GrayButton") {
						GameManager.GetInstance().AudioManager.AddSound ("button_low");
					}
				}else{
					Debug.LogError("GetAward.collider.enabled ==false!!!");
				}
			break;
			
		}

	}
	
	private void getAward(){
		
		if(firstChargeAward != null){
			// Requires initAward to have run so that hash exists; any status other than 1 is only
			// logged.
			if(firstChargeAward.status == 1){
				for(int i = 0;i < hash.Count;i++){
						
					firstChargeAwardInfo = hash[i] as FirstChargeAwardInfo;
						
					GameManager.GetInstance().WareHouseManager.AddTool(firstChargeAwardInfo.id,firstChargeAwardInfo.num);
					
					// Runs inside the loop, so with no awards the button stays visible, but the
					// success message is still sent.
					GetAward.gameObject.SetActive(false);
				}
				
				addToolSucMsg();
				
			}else{
				Debug.LogError("get firstChargeAward fail!!!!");
			}
		}else{
			Debug.LogError("firstChargeAward变量没有被实例化！");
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
	
	public void addToolSucMsg(){
		
		bool isInform = SendMsgToWareHouse();
		// The banner and refresh depend on the warehouse flag left by the last AddTool call.
		if(isInform&&GameManager.GetInstance().WareHouseManager.addToolSuc){
			string str2 = GameManager.GetInstance().LanguageManager.GetLanguageByName("@invite_scuess");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(str2);
			
			// The null callback means the reply updates only the control's firstChargeInfo; this
			// window is not rebuilt.
			firstChargeCon.GetFirstChargeInfo( null );
			
		}
		
	}
	
	public void openMainWindow(){
		 // Reopens the main window after the close button hides this one.
		 MainWindowControl mainWindow =  GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
		 mainWindow.OpenWindow();
	}
	
}
