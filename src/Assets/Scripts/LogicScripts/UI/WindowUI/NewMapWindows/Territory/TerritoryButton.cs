/*
 * A map button for one territory slot. SetTerritoryLand stores an OccupyTerritoryInfo and a
 * timestamp, rebuilds up to two plant models, and then refreshes the money bag, the protection-CD
 * icon and, for the "MainHouse" slot, the occupier's name, face and VIP badge. Elapsed time since
 * that timestamp is compared against award_time, cd_time and occupied_vip_etime. A click reports a
 * locked slot when grayed, is blocked during protection CD, asks the parent for recommendations
 * when no info is bound, or otherwise builds action buttons through the parent TerritoryWindow.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TerritoryButton :NGUI_buttonBase {
	public GameObject OccupyPlayerNameRoot;
	
	public UISprite OccupyPlayerTitleIcon;
	
	public Transform[] orgPositions;
	
	public Transform[] buttonShowPoints;
	
	public UISprite Background;
	
	public TerritoryMoneyBag moneyBag;

	public UISprite OccupyPlayerVipGrade;
	
	public UISprite protectCD_Sprite;
	
	private List<GameObject> plants;
	
	private float timeStamp;
	
	private OccupyTerritoryInfo occupyTerritoryInfo;

	public bool IsGray = false;
	
	/// <summary>
	/// Maps the player's level to the next unlock level: 8–14 gives 15, 15–24 gives 25, 25–34 gives
	/// 35, and 35–44 gives 45. Below 8 it logs and returns 8, and at 45 or above it returns 0. The
	/// result is inserted into the open-limit banner text.
	/// </summary>
	private int GetOpenNextTerritoryLowestGrade()
	{
		if(GameManager.GetInstance().PlayerManager.playerInfo.level >= 8 && GameManager.GetInstance().PlayerManager.playerInfo.level < 15)
		{
			return 15;
		}
		else if(GameManager.GetInstance().PlayerManager.playerInfo.level >= 15 && GameManager.GetInstance().PlayerManager.playerInfo.level < 25)
		{
			return 25;
		}
		else if(GameManager.GetInstance().PlayerManager.playerInfo.level >= 25 && GameManager.GetInstance().PlayerManager.playerInfo.level < 35)
		{
			return 35;
		}
		else if(GameManager.GetInstance().PlayerManager.playerInfo.level >= 35 && GameManager.GetInstance().PlayerManager.playerInfo.level < 45)
		{
			return 45;
		}
		else if(GameManager.GetInstance().PlayerManager.playerInfo.level < 8)
		{
			Debug.LogError("最小等级不能小于8");
			return 8;
		}
		return 0;
	}
	
	public override void  DoClickEvent ()
	{
		base.DoClickEvent ();
		if(!IsGray)
		{
			// Passing true shows the remaining-minutes banner and makes the check return false,
			// which aborts the click while protection is active.
			if(!CheckLandProtectCD(true))
				return;
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			// With no info bound yet, the click asks the parent window for recommended territories
			// instead of building action buttons.
			if(occupyTerritoryInfo == null)
			{
				(fatherWindow as TerritoryWindow).GetRecommendPlayerTerritoryInfo(false);
			}
			else
			{
				CreateFunctionButton();
			}
		}
		else
		{
			Debug.LogError("--------------");
			// A grayed button shows the unlock banner only while the current player's own
			// territory is being viewed. In every other case the click has no visible effect.
			if((fatherWindow as TerritoryWindow).IsInCurrentPlayerTerritory())
			{
				GameManager.GetInstance().AudioManager.AddSound("button_low");
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_openLimit",GetOpenNextTerritoryLowestGrade().ToString(),null,null,null,null));
			}
			return;
		}
	}
	
	private bool IsInMainTerritory()
	{
		// Identifies the main slot by GameObject name. ShowOccupyPlayerNameInMainHouse checks the
		// same literal.
		return name == "MainHouse";
	}
	
	private void AddInto(Vector3 showPosition,Transform parentTransform)
	{
		// Each Add* helper follows the same pattern. It asks the parent to create a named button
		// with a label key at a position under parentTransform, and if one is returned, its click
		// handler clears all function buttons before running the action. Handlers read the
		// occupyTerritoryInfo field at click time, so a later SetTerritoryLand changes their
		// target.
		GameObject addIntoButton = (fatherWindow as TerritoryWindow).AddFunctionButton("AddIntoButton", "getin", showPosition, parentTransform);
		if(addIntoButton != null)
		{
			UIEventListener.Get(addIntoButton).onClick = delegate(GameObject obj) {
				(fatherWindow as TerritoryWindow).ClearFunctionButtons();
				(fatherWindow as TerritoryWindow).GoToTerritoryLand(occupyTerritoryInfo.user_id);
			};
		}
	}
	
	private void AddOccupation(Vector3 showPosition,Transform parentTransform)
	{
		GameObject addOccupationButton = (fatherWindow as TerritoryWindow).AddFunctionButton("AddOccupationButton", "occupy", showPosition, parentTransform);
		if(addOccupationButton != null)
		{
			UIEventListener.Get(addOccupationButton).onClick = delegate(GameObject obj) {
				Debug.LogError("click...........AddOccupation222.");
				(fatherWindow as TerritoryWindow).ClearFunctionButtons();
				Debug.LogError("click...........AddOccupation.");
				(fatherWindow as TerritoryWindow).OccupyTheTerritory(occupyTerritoryInfo,1);
			};
		}
	}
	
	private void AddQuit(Vector3 showPosition,Transform parentTransform)
	{
		GameObject addQuitButton = (fatherWindow as TerritoryWindow).AddFunctionButton("AddQuitButton", "qiangtui", showPosition, parentTransform);
		if(addQuitButton != null)
		{
			UIEventListener.Get(addQuitButton).onClick = delegate(GameObject obj) {
				(fatherWindow as TerritoryWindow).ClearFunctionButtons();
				(fatherWindow as TerritoryWindow).ForceQuitTerritory(occupyTerritoryInfo);
			};
		}
	}
	
	private void AddRelease(Vector3 showPosition,Transform parentTransform)
	{
		GameObject addReleaseButton = (fatherWindow as TerritoryWindow).AddFunctionButton("AddReleaseButton", "release", showPosition, parentTransform);
		if(addReleaseButton != null)
		{
			UIEventListener.Get(addReleaseButton).onClick = delegate(GameObject obj) {
				(fatherWindow as TerritoryWindow).ClearFunctionButtons();
				(fatherWindow as TerritoryWindow).ReleaseOccupyTerritory(occupyTerritoryInfo);
			};
		}
	}
	
	private void AddAgainst(Vector3 showPosition,Transform parentTransform)
	{
		GameObject addAgainstButton = (fatherWindow as TerritoryWindow).AddFunctionButton("AddAgainstButton", "resist", showPosition, parentTransform);
		if(addAgainstButton != null)
		{
			UIEventListener.Get(addAgainstButton).onClick = delegate(GameObject obj) {
				(fatherWindow as TerritoryWindow).ClearFunctionButtons();
				(fatherWindow as TerritoryWindow).AgainstOccupyTerritory(occupyTerritoryInfo,1);
			};
		}		
	}
	
	private void AddHelp(Vector3 showPosition,Transform parentTransform)
	{
		// This helper registers its button under the same object name as AddOccupation,
		// "AddOccupationButton", with the label key "help".
		GameObject AddOccupationButton = (fatherWindow as TerritoryWindow).AddFunctionButton("AddOccupationButton", "help", showPosition, parentTransform);
		if(AddOccupationButton != null)
		{
			UIEventListener.Get(AddOccupationButton).onClick = delegate(GameObject obj) {
				(fatherWindow as TerritoryWindow).ClearFunctionButtons();
				(fatherWindow as TerritoryWindow).HelpOccupyTerritory(occupyTerritoryInfo,0);
			};
		}
	}
	
	/// <summary>
	/// Chooses the action buttons. On the player's own MainHouse: unoccupied gives Occupy, occupied
	/// by self gives Release, and occupied by someone else gives Against plus Quit. On the player's
	/// own ordinary land, it gives Occupy plus Into. Two-button cases use buttonShowPoints[0] and
	/// [1], so at least two points are needed.
	/// </summary>
	private void CreateFunctionButton()
	{
		if(occupyTerritoryInfo.user_id == GameManager.GetInstance().PlayerManager.playerInfo.player_ID)    //进入自己的领地
		{
			if(IsInMainTerritory())						//自己的主领地
			{
				if(occupyTerritoryInfo.occupied_user_id == 0)
				{
					AddOccupation(buttonShowPoints[0].position,this.transform);
				}
				else if(GameManager.GetInstance().PlayerManager.playerInfo.player_ID == occupyTerritoryInfo.occupied_user_id)
				{
					AddRelease(buttonShowPoints[0].position,this.transform);
				}
				else
				{
					AddAgainst(buttonShowPoints[0].position,this.transform);
					AddQuit(buttonShowPoints[1].position,this.transform);
				}
			}
			else										//自己的普通领地
			{
				AddOccupation(buttonShowPoints[0].position,this.transform);
				AddInto(buttonShowPoints[1].position,this.transform);
			}
		}
		else												//进入别人的领地
		{
			// For other players' land, the occupier checks run before IsInMainTerritory. For
			// example, an unoccupied main house of another player gets a single Occupy, just as
			// ordinary land would.
			if(occupyTerritoryInfo.occupied_user_id == 0)
			{
				AddOccupation(buttonShowPoints[0].position,this.transform);
			}
			else if(occupyTerritoryInfo.occupied_user_id == GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
			{
				AddRelease(buttonShowPoints[0].position,this.transform);
			}
			else if(IsInMainTerritory())				//如果是别人的主领地
			{
				if(occupyTerritoryInfo.occupied_user_id == occupyTerritoryInfo.user_id)
				{
					AddOccupation(buttonShowPoints[0].position,this.transform);
				}
				else if(occupyTerritoryInfo.help == 1)
				{
					AddOccupation(buttonShowPoints[0].position,this.transform);
					AddHelp(buttonShowPoints[1].position,this.transform);
				}
				else
				{
					AddOccupation(buttonShowPoints[0].position,this.transform);
				}	
			}
			else										//如果是别人的普通领地
			{
				AddOccupation(buttonShowPoints[0].position,this.transform);
				AddInto(buttonShowPoints[1].position,this.transform);
			}
		}
	}
	
	/// <summary>
	/// False grays the background to (110,110,110), sets IsGray so clicks show the unlock banner,
	/// and hides the bag and CD icon. True restores white and clears the flag but does not show
	/// them again; that happens only through RefreshIncome or CheckLandProtectCD.
	/// </summary>
	public void CheckShowTerritoryButton(bool state)
	{
		if(state == false)
		{
			Background.color = new Color32(110, 110, 110,255);
			IsGray = true;
			HideMoneyBag();
			HideProtectCDIcon();
		}
		else
		{
			IsGray = false;
			Background.color = Color.white;
		}
	}
	
	/// <summary>
	/// Applies only to the "MainHouse" slot with bound info. The title icon shows only when
	/// occupied_user_id is above 0, and the name label only when a nickname is present.
	/// </summary>
	private void ShowOccupyPlayerNameInMainHouse()
	{
		if(occupyTerritoryInfo == null)
		{
			return;
		}
		if(name != "MainHouse")
		{
			return;
		}
		if(occupyTerritoryInfo.occupied_user_id <= 0)
		{
			OccupyPlayerTitleIcon.gameObject.SetActive(false);
		}
		else
		{
			OccupyPlayerTitleIcon.gameObject.SetActive(true);
		}
		
		if(string.IsNullOrEmpty(occupyTerritoryInfo.occupied_nickname))
		{
			OccupyPlayerNameRoot.SetActive(false);
		}
		else
		{
			OccupyPlayerNameRoot.SetActive(true);
			UILabel nameLable = OccupyPlayerNameRoot.GetComponentInChildren<UILabel>();
			nameLable.text = occupyTerritoryInfo.occupied_nickname;
		}
		OccupyPlayerTitleIcon.spriteName = occupyTerritoryInfo.occupied_face.ToString();
		// This runs right after SetTerritoryLand resets timeStamp, so elapsed time is near zero
		// and the VIP badge shows whenever occupied_vip_etime is positive.
		if(Time.realtimeSinceStartup - timeStamp >= occupyTerritoryInfo.occupied_vip_etime)
		{
			OccupyPlayerVipGrade.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			OccupyPlayerVipGrade.transform.parent.gameObject.SetActive(true);
			OccupyPlayerVipGrade.spriteName = occupyTerritoryInfo.occupied_vip_grade.ToString();
		}
	}
	
	public void SetTerritoryLand(OccupyTerritoryInfo occupyTerritoryInfo, int currentTerritoryPlayerId)
	{
		// The info and timestamp must be stored before the refresh calls below, because the
		// income, CD and VIP checks all measure from timeStamp.
		this.occupyTerritoryInfo = occupyTerritoryInfo;
		timeStamp = Time.realtimeSinceStartup;
		if(plants != null)
		{
			foreach(GameObject plant in plants)
			{
				GameObject.Destroy(plant);
			}
		}
		
		ShowTerritoryOrganisms(occupyTerritoryInfo, currentTerritoryPlayerId);
		RefreshIncome();
		CheckLandProtectCD(false);
		
		ShowOccupyPlayerNameInMainHouse();
	}
	
	public void RefreshIncome()
	{
		// The bag is always hidden first so a stale one is cleared. It reappears only when income
		// is nonzero, award_time has passed, and the local player is the occupier; it is then
		// shown with the land owner's user_id.
		HideMoneyBag();
		if(occupyTerritoryInfo != null && occupyTerritoryInfo.income != 0)
		{
			if(IsWaitIncomeTimeOut())
			{
				if(occupyTerritoryInfo.occupied_user_id == GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
				{
					ShowMoneyBag(occupyTerritoryInfo.user_id);
				}
			}			
		}
	}
	
	private bool IsWaitIncomeTimeOut()
	{
		// The comparison is strict. For example, with award_time 300, income becomes available 301
		// seconds after SetTerritoryLand, not at 300.
		if(Time.realtimeSinceStartup - timeStamp > occupyTerritoryInfo.award_time)
		{
			return true;
		}
		return false;
	}
	
	public void HideMoneyBag()
	{
		moneyBag.HideMoneyBag();
	}
	
	public void ShowMoneyBag(int territoryPlayerId)
	{
		moneyBag.ShowMoneyBag(territoryPlayerId);
	}
	
	private void ShowTerritoryOrganisms(OccupyTerritoryInfo occupyTerritoryInfo, int currentTerritoryPlayerId)
	{
		if(occupyTerritoryInfo == null)
		{
			return;
		}
		if(occupyTerritoryInfo.organisms.Count > 2)
		{
			Debug.LogError("一个领地最多只能放两个植物，现在有"+ occupyTerritoryInfo.organisms.Count + "个植物,请查证");
		}
		// count starts at 2 and is decremented before each plant, so the first plant goes to
		// orgPositions[1] and the second to orgPositions[0]. A third plant makes count -1 and ends
		// the loop, so at most two are placed.
		int count = 2;
		foreach(OccupyTerritoryOrganismInfo orgInfo in occupyTerritoryInfo.organisms)
		{
			count --;
			if(count < 0)
			{
				break;
			}
			GameObject lastObj;
			try
			{
				lastObj = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(orgInfo.orid, true);
				if(plants == null)
				{
					plants = new List<GameObject>();
				}
				plants.Add(lastObj);
				OrganismsBaseInfo orgBaseInfo = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(orgInfo.orid);
				GameManager.GetInstance().BattleManager.CreateQualityEffect(lastObj, orgInfo.quality, orgBaseInfo);
				lastObj.AddComponent<TerritoyPlantTips>();
				lastObj.GetComponent<TerritoyPlantTips>().SetOrgInfo(orgInfo,(fatherWindow as TerritoryWindow).TerritoryTipsWin);
				SetPlantCollider(lastObj,orgBaseInfo);
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				
				// If loading fails, a fallback model loaded by image id is added without a quality
				// effect, tips or collider.
				if(plants == null)
				{
					plants = new List<GameObject>();
				}
				lastObj = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgImageId(174);
				plants.Add(lastObj);
			}
			
			// A null model stops the method, so any remaining plants are not placed.
			if(lastObj == null)
			{
				return;
			}
			PVZ_organisms_ctrl lastPvOrgCtrl = lastObj.GetComponent<PVZ_organisms_ctrl>();
			lastPvOrgCtrl.isIco = true;
			//如果是自己主城堡
			if(occupyTerritoryInfo.user_id  == currentTerritoryPlayerId)
			{
				lastObj.transform.parent = this.transform;
				lastObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
				lastObj.transform.localPosition = orgPositions[count].localPosition;
			}
			else
			{
				lastObj.transform.parent = this.gameObject.transform;
				lastObj.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
				lastObj.transform.localPosition = orgPositions[count].localPosition;
			}
		}
	}
	
	//检查领地保护cd时间
	public bool CheckLandProtectCD(bool needShowHint)
	{
		// Returns false only when info is bound, the CD has not expired, and needShowHint is true;
		// otherwise it returns true. The icon shows whenever the CD is active. For example, with
		// cd_time 600 and 100 seconds elapsed, (600-100)/60 ≈ 8.33 rounds to 8 minutes in the
		// banner.
		if(occupyTerritoryInfo != null && !CDTimeIsTimeOut())
		{
			//调出领地保护icon
			ShowProtectCDIcon();
			if(needShowHint)
			{
				float cdTime = Mathf.RoundToInt((occupyTerritoryInfo.cd_time - (Time.realtimeSinceStartup - timeStamp))/60f);
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@possession037",cdTime.ToString(),null,null,null,null));
				return false;
			}
		}
		else
		{
			//消除领地保护icon
			HideProtectCDIcon();
		}
		return true;
	}
	
	//调出保护cdicon
	private void ShowProtectCDIcon()
	{
		// Visibility is toggled by scale, not by SetActive: 46.8×41.6 shows the icon and zero
		// scale hides it.
		protectCD_Sprite.transform.localScale = new Vector3(46.8f,41.6f,1);
	}
	
	//隐藏保护cdicon
	private void HideProtectCDIcon()
	{
		protectCD_Sprite.transform.localScale = UnityUtilty.GetVector3Zero();
	}
	
	
	private bool CDTimeIsTimeOut()
	{
		// The comparison is strict, so at exactly cd_time the land still counts as protected.
		if(Time.realtimeSinceStartup - timeStamp > occupyTerritoryInfo.cd_time)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Sizes the collider by GridNum: 1 gives 100 wide and 2 gives 200 wide, both 120 tall with the
	/// center raised 50. Any other GridNum keeps the default BoxCollider size.
	/// </summary>
	private void SetPlantCollider(GameObject lastObj,OrganismsBaseInfo OrgBaseInfo)
	{
		lastObj.AddComponent<BoxCollider>();
		if(OrgBaseInfo.GridNum == 1)
		{
			lastObj.GetComponent<BoxCollider>().size = new Vector3(100,120,1);
			lastObj.GetComponent<BoxCollider>().center = new Vector3(0,50,0);
		}
		else if(OrgBaseInfo.GridNum == 2)
		{
			lastObj.GetComponent<BoxCollider>().size = new Vector3(200,120,1);
			lastObj.GetComponent<BoxCollider>().center = new Vector3(0,50,0);
		}
	}
}
