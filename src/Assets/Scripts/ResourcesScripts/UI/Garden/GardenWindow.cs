/*
 * Shows one garden and turns the player's button presses into garden requests through
 * GardenWindowControl. InitGardenWindow stores the GardenIndex, sets the level label and has
 * gardenPosition lay out the plants. Later actions reuse gardenData.gid as the target garden.
 * Replies for recall and watering are applied to the warehouse's OrganismsInfo entries, the
 * player's gold, the box count and gardenPosition. The bottom button bars slide out with iTween
 * when the warehouse panel opens and slide back afterwards; isHideMyContent, flipped along the
 * way, gates the Put In button.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class GardenWindow : NGUI_windowBase
{
	private  GardenWindowControl  gardenWindowCon;
	private GardenIndex gardenData;
	private int gardenPlayerId;
	public UILabel gardenLevel;
	public GameObject LeftBottomButtons;
	public GameObject RightBottomButtons;
	private GardenWareHouseWindow MyPlantInWareHouse;
	public GardenPlantTemplate gardenPlantTemplate;
	public GardenPositionBase gardenPosition;
	private bool isNeedShowButtons;
	private bool isNeedHideMyPlantPanel;
	/// <summary>
	/// Box count for the own garden. It is set from box_amount on init and raised by each watering
	/// reply's box_award.
	/// </summary>
	private int myBoxCount=0;
	public NGUI_buttonBase WateringButton;
	public NGUI_buttonBase RecyclePlantButton;
	public NGUI_buttonBase PutInPlantButton;
	public NGUI_buttonBase ReturnButton;

    /// <summary>
    /// Starts true. It is flipped by the warehouse's show delegate and again when the right bar
    /// finishes sliding in, and Put In reacts only while it is true.
    /// </summary>
    private bool isHideMyContent=true;

    /////////////浏览自己的花园的时候要使用
    private int currentFriendIndex = -1;
	public void InitGardenWindow(GardenWindowControl gardenWindowCon, GardenIndex gardenData)
	{
		this.gardenWindowCon = gardenWindowCon;
		this.gardenData = gardenData;
	
		// Label result: for the own garden, vipgrade unless the player's VIP has timed out, in
		// which case 1; for another garden, that garden's vipgrade.
		if(gardenData.vipgrade == 0)
		{
			gardenLevel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden018","1",null,null,null,null);	
		}
		if(gardenData.gid == GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
		{
			myBoxCount = gardenData.box_amount;
			// When called from OpenGarden this repeats the value just stored, so the setter raises
			// no event.
			gardenWindowCon.MyGardenWaterTimes = gardenData.water_num;
			if(!GameManager.GetInstance().PlayerManager.playerInfo.VipIsTimeOut())
			{
				gardenLevel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden018",gardenData.vipgrade.ToString(),null,null,null,null);
			      
			}else
			{
				gardenLevel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden018","1",null,null,null,null);	
			}
		}else
		{
			gardenLevel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden018",gardenData.vipgrade.ToString(),null,null,null,null);	
		}
		InitOrgInGarden(gardenData);
        // Announces the window as open, with the four action buttons attached.
        GameManager.GetInstance().WindowEventManager.DispatchMessage(new NGUIMessage()
        {
            windowMessageType = message_type.WIN_OPEN,
            ExtralMessage = new List<NGUI_buttonBase>() { PutInPlantButton, WateringButton, RecyclePlantButton, ReturnButton }
        });
	}

	public void CallBackMyOrg(int oid)
	{
		// Non-positive ids are ignored without a request.
		if(oid <= 0)
		{
			return;
		}
		List<int> oids = new List<int>{oid};
		CallBackOrg(oids,gardenData.gid);
	}

	private void CallBackOrg(List<int> oids,int gardenId)
	{
		gardenWindowCon.RequestCallBackMySelfOrgInGarden(oids,gardenId,(object obj) =>
		{ 
			
			GardenRemoveOrg gardenCallBackOrg = obj as GardenRemoveOrg;
			// Each returned org goes back to the warehouse with the server's hp, GardenID 0 and
			// position (-1, -1), then gardenPosition removes it from the layout. Ids missing from
			// the warehouse are only logged.
			foreach(GardenRemoveOrgResultData removeData in gardenCallBackOrg.orgs)
			{
				OrganismsInfo org = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(removeData.id);
				if(org != null)
				{
					org.Hp = removeData.hp;
					org.GardenID = 0;
					org.GardenPosition = Vector2.one * -1;
                    gardenPosition.CallBackCurrentOrg(removeData.id);
				}else
				{
					Debug.LogError("仓库中没有id为" + removeData.id + "的植物，请检查");	
				}
			}
		});
	}

	private void CallBackAllOrgs()
	{
		List<int> orgs = GameManager.GetInstance().WareHouseManager.GetOrgIdsInGarden();
		// With no planted orgs, a low sound and banner play and no request is sent.
		if(orgs == null || orgs.Count == 0)
		{
			GameManager.GetInstance().AudioManager.AddSound("button_low");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden007"));
			return ;
		}
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		gardenWindowCon.RequestCallBackAllMyOrgInGarden(delegate(object obj) {
			GardenOneKeyGoHome gardenOneKeyGoHome = obj as GardenOneKeyGoHome;
			if(gardenOneKeyGoHome == null)
			{
				return ;
			}
			// Applies the CallBackOrg reset to each org in the reply, then announces that
			// recycling is over and shows the success banner.
			foreach(GardenRemoveOrgResultData removeData in gardenOneKeyGoHome.orgs)
			{
				OrganismsInfo org = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(removeData.id);
				org.Hp = removeData.hp;
				org.GardenID = 0;
				org.GardenPosition = Vector2.one * -1;
                gardenPosition.CallBackCurrentOrg(removeData.id);
			}
			Debug.LogError("not in garden count::::::::::::::::::::"  + GameManager.GetInstance().WareHouseManager.GetOrgIdsNotInGarden().Count);

            GameManager.GetInstance().WindowEventManager.DispatchMessage(new NGUIMessage() { ExtralMessage = "recycleOrg is over", windowMessageType = message_type.BUTTON_ButtonCLICK });
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden012"));
		});
	}

	private void WaterAllOrgs()
	{
		// The message below is sent as soon as WaterOrg returns, also when it stopped early on an
		// empty list or no remaining uses.
		WaterOrg(gardenPosition.GetAllCanWaterOrgIds(),gardenData.gid);

        GameManager.GetInstance().WindowEventManager.DispatchMessage(new NGUIMessage() { ExtralMessage = "watering is over", windowMessageType = message_type.BUTTON_ButtonCLICK });
	}

	private void WaterOrg(List<int> oids,int gardenId)
	{
		// A null or empty list stops here with a low sound and the @garden010 banner.
		if(oids == null || oids.Count <= 0)
		{
			GameManager.GetInstance().AudioManager.AddSound("button_low");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden010"));
			return ;
		}
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		UserGradeInfo userGradeInfo = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(GameManager.GetInstance().PlayerManager.playerInfo.level);
		// Remaining uses are MaxWaterTimes for the level minus the used count. With 10 and 10
		// used, 0 remains and only the @garden011 banner shows.
		if(userGradeInfo.MaxWaterTimes - gardenWindowCon.MyGardenWaterTimes > 0)
		{
			gardenWindowCon.RequestGardenWaterData(oids,gardenId,delegate(object obj) {
				GardenWatering gardenWatering = obj as GardenWatering;
				
				// The reply adds boxes and gold and counts one use per org actually watered.
				// Asking for 5 and getting 2 back adds 2 uses and resets those 2 in
				// gardenPosition. It also shows @garden009, since 2 < 5.
				myBoxCount += gardenWatering.box_award;
			
				GameManager.GetInstance().PlayerManager.playerInfo.gold_count += (decimal)gardenWatering.water_money;
			
				
				gardenWindowCon.MyGardenWaterTimes += gardenWatering.water_org.Count;
				gardenPosition.ResetOrgWaterState(gardenWatering.water_org);
			
				if(gardenWatering.water_org.Count < oids.Count)
				{
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden009"));
				}
				return;
				
			});
		}else
		{
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden011"));
		}
	}

	public void WaterOneOrg(int oid)
	{
		if(oid <= 0)
		{
			GameManager.GetInstance().AudioManager.AddSound("button_low");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden002"));
			return ;
		}
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		List<int> oids = new List<int>{oid};
		WaterOrg(oids,gardenData.gid);
	}

	private void InitOrgInGarden(GardenIndex gardenData)
	{
        // The collider is set before the plants are placed. When gardenPosition is unassigned, no
        // plants are loaded.
        SetWindowCollider(200);
		if(gardenPosition != null)
		{
			gardenPosition.LoadOrgInGarden(gardenData,this);
		}
	}

	public GardenPlantTemplate CreatePlantTemplate()
	{
		if(gardenPlantTemplate != null)
		{
			// Clones the template object and activates the clone. Returns null when no template is
			// assigned.
			GameObject go = Instantiate(gardenPlantTemplate.gameObject) as GameObject;
			go.gameObject.SetActive(true);
			GardenPlantTemplate template = go.GetComponent<GardenPlantTemplate>();
		
			
			return template;
		}
		return null;
	}

	/// <summary>
	/// iTween onupdate targets: only x moves, and y and z are kept.
	/// </summary>
	private void MoveRightUpdate(float x)
	{
		RightBottomButtons.transform.localPosition = new Vector3(x,RightBottomButtons.transform.localPosition.y,RightBottomButtons.transform.localPosition.z);
	}

	private void MoveLeftUpdate(float x)
	{
		LeftBottomButtons.transform.localPosition = new Vector3(x,LeftBottomButtons.transform.localPosition.y,LeftBottomButtons.transform.localPosition.z);
	}

	private void OnFinishShowRightButton()
	{
		// Runs when the right bar finishes sliding back in.
		isHideMyContent = !isHideMyContent;
	}

	private void ShowBottonButtons()
	{
		if(LeftBottomButtons != null)
		{
			// Slides the left bar to x 90 and the right bar to x 0 over 0.5 s. Only the right
			// tween has a completion, which flips isHideMyContent.
			iTween.ValueTo(this.gameObject,iTween.Hash("onupdate","MoveLeftUpdate","from",LeftBottomButtons.transform.localPosition.x,"to",90,"time",0.5f,"easytype",iTween.EaseType.easeOutQuad));
		}
		if(RightBottomButtons !=null)
		{
			iTween.ValueTo(this.gameObject,iTween.Hash("onupdate","MoveRightUpdate","from",RightBottomButtons.transform.localPosition.x,"to",0,"oncomplete","OnFinishShowRightButton","time",0.5f,"easytype",iTween.EaseType.easeOutQuad));
		}
	}

	private void OnFinishHideButton()
	{
		ShowMyOrgContent(true);
	}

	private void HideBottomButtons()
	{
		if(LeftBottomButtons != null)
		{
			// Slides the bars off to x -180 and x 555 over 0.3 s. When the right bar arrives,
			// OnFinishHideButton opens the warehouse panel with buttons.
			iTween.ValueTo(this.gameObject,iTween.Hash("onupdate","MoveLeftUpdate","from",LeftBottomButtons.transform.localPosition.x,"to",-180,"time",0.3f,"easytype",iTween.EaseType.easeInExpo));
		}
		if(RightBottomButtons !=null)
		{
			iTween.ValueTo(this.gameObject,iTween.Hash("onupdate","MoveRightUpdate","from",RightBottomButtons.transform.localPosition.x,"to",555,"oncomplete","OnFinishHideButton","time",0.3f,"easytype",iTween.EaseType.easeInExpo));
		}
	}

	public void ShowMyOrgContent(bool isNeedShowButtons)
	{
		this.isNeedShowButtons = isNeedShowButtons;
		// The warehouse window is opened and given this window once, then reused.
		if(MyPlantInWareHouse == null)
		{
			MyPlantInWareHouse = GameManager.GetInstance().NGUIManager.OpenWindow<GardenWareHouseWindow>("GardenWareHouseWindow");
			MyPlantInWareHouse.InitGardenWareHouseWindow(this);
		}
		if(isNeedShowButtons)
		{
			// With buttons, the first delegate flips isHideMyContent. In both branches the second
			// delegate hides the cell backgrounds and slides the bars back.
			MyPlantInWareHouse.ShowMyPlantInWareHouse(isNeedShowButtons,delegate() {
                isHideMyContent = !isHideMyContent;
			},delegate(){
				gardenPosition.SetGardenCellsBgIsVisiable(false);
				ShowBottonButtons();
			});
		}else
		{
			MyPlantInWareHouse.ShowMyPlantInWareHouse(isNeedShowButtons,null,delegate(){
                gardenPosition.SetGardenCellsBgIsVisiable(false);
				ShowBottonButtons();
            });
		}
	}

	public void HideGardenWareHouse()
	{
		// Cleared before the call, so the warehouse is told to hide without buttons.
		isNeedShowButtons = false;
		if(MyPlantInWareHouse != null)
		{
			MyPlantInWareHouse.HideMyPlantInWareHouse(isNeedShowButtons);
               
		}
	}

	private void ShowGardenRules()
	{
		// The rules window opens only when isReviewingByApple returns false.
		if(!AppleGenuineManager.isReviewingByApple())
		{
			GardenVipRulesWindow gardenVipRulesWin= GameManager.GetInstance().NGUIManager.OpenWindow<GardenVipRulesWindow>("GardenVipRulesWindow");
			
			gardenVipRulesWin.InitVipRulesWindow();
		}
	}
	
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);
		// Routes clicks by the clicked object's name. Other names do nothing here.
		switch(gameObjName)
		{
		case "Button_GoBack":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			// Going back hides the garden windows through the control, reopens the main window,
			// announces the exit and hides the warehouse panel.
			gardenWindowCon.CloseWindow();
			gardenWindowCon.OpenMainWindow();
            GameManager.GetInstance().WindowEventManager.DispatchMessage(new NGUIMessage() { ExtralMessage = "GardenWin is Exit" });
			if(MyPlantInWareHouse != null)
			{
				MyPlantInWareHouse.HideWindow(true);
			}
			break;
		case "Button_GrandBox":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			// The reward window is keyed to this garden's garden_grade.
			gardenWindowCon.OpenGardenRewardWindow(gardenData.garden_grade);
			break;
		case "Button_RecyclePlant":
			CallBackAllOrgs();
			break;
		case "GrandLevel":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			ShowGardenRules();
			break;
		case "Button_Watering":
			WaterAllOrgs();
			break;
		case "Button_PutInPlant":
            // Ignored while isHideMyContent is false. Otherwise the bars slide away and the cell
            // backgrounds show, and the warehouse opens when the slide ends.
            if (isHideMyContent)
            {
                GameManager.GetInstance().WindowEventManager.DispatchMessage(new NGUIMessage() { ExtralMessage = "Garden Click Put Plant", windowMessageType = message_type.BUTTON_ButtonCLICK });
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                HideBottomButtons();
                gardenPosition.SetGardenCellsBgIsVisiable(true);
            }
			break;
        case "Next_FriendGarden":
            OpenFriendGarden(true);
            break;
        case "Last_FriendGarden":
            OpenFriendGarden(false);
            break;
		}
	}

    private void OpenFriendGarden(bool isNext)
    {
        // Steps the index, then clamps it. From -1, Last gives -2, shows @possession031 and goes
        // back to -1 without reloading; stepping back to -1 from 0 reopens the own garden. At the
        // last friend, Next gives Count, shows @possession033 and sets Count - 1. With no friends,
        // Next from -1 gives 0 >= 0, so the banner shows and the index returns to -1.
        if (isNext)
        {
            currentFriendIndex++;
        }
        else
        {
            currentFriendIndex--;
        }
        Debug.LogError("current index:::" + currentFriendIndex);
        if (currentFriendIndex < -1)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_low");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@possession031"));
             currentFriendIndex = -1;
        }else if (currentFriendIndex == -1)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            gardenWindowCon.OpenGarden(GameManager.GetInstance().PlayerManager.playerInfo.player_ID, null);
        }
        else if (currentFriendIndex >= GameManager.GetInstance().Friendmanager.friendData.friends_info.Count)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_low");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@possession033"));
            currentFriendIndex = GameManager.GetInstance().Friendmanager.friendData.friends_info.Count - 1;
        }
        else
        {
            FriendInfo friend = GameManager.GetInstance().Friendmanager.friendData.friends_info[currentFriendIndex];
            // A null friend entry opens nothing, though the index has still moved.
            if (friend != null)
            {
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                gardenWindowCon.OpenGarden(friend.id, null);
            }
        }
    }
	
	public void SetDragPlantInGarden()
	{

	}
}
