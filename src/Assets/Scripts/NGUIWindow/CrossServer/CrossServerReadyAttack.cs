/*
 * Pre-battle screen that shows the player and the opponent side by side: name, level, points,
 * server, VIP, avatar and up to five troop icons each, plus the preliminary reward icons.
 * InitCrossServerReadyBattle stores both data objects and fills the UI only when both are
 * non-null, and begin tweens the two panels to marker points. Troop lists longer than five get a
 * next button that flips between the first five entries and the rest, tracked in mePage and
 * playerPage. Attack sends a challenge against the shown opponent.
 */
using System;
using UnityEngine;

public class CrossServerReadyAttack : NGUI_windowBase {

	public NGUI_buttonBase myNextButton;
	public NGUI_buttonBase playerNextButton;

	private CrossServerOpponent opponentData;
	private CrossServerPreliminaryData preliminaryData;

	public GameObject meObj;
	public GameObject playerObj;

	public GameObject point1;
	public GameObject point2;

	public UILabel labelRewardCount;

	public UITexture[] playerOrgIco;
	public UISprite[] playerOrgQuality;
	public UILabel labelPName;
	public UILabel labelPLevel;
	public UILabel labelPIntegral;
	public UILabel labelPServer;
	public UILabel playerVipLabel;
	public UISprite playerIco;
	public NGUI_buttonBase buttonPNext;

	public UITexture[] meOrgIco;
	public UISprite[] meOrgQuality;
	public UILabel labelMName;
	public UILabel labelMLevel;
	public UILabel labelMIntegral;
	public UILabel labelMServer;
	public UILabel meVipLabel;
	public UISprite meIco;
	public NGUI_buttonBase buttonMNext;

	public UITexture[] icoReward = new UITexture[4];
	/// <summary>
	/// Page 1 shows organisms 0–4, and page 2 shows those from index 5 onward.
	/// </summary>
	private int playerPage = 1;
	private int mePage = 1;

	protected override void begin ()
	{
		base.begin ();
		MoveToCenter ();
	}

	public void InitCrossServerReadyBattle(CrossServerOpponent opponent, CrossServerPreliminaryData preliminaryData)
	{
		opponentData = opponent;
		// Runs before the null check, so the collider is set even when nothing is shown.
		SetWindowCollider ();

		this.preliminaryData = preliminaryData;

		if (opponentData == null || preliminaryData == null) {
			return;
		}
		ShowUI ();
	}

	private void ShowUI()
	{
		ShowMe ();
		ShowPlayer ();
		ShowReward ();
	}

	private void ShowMe()
	{
		labelMName.text = opponentData.my.nickname;
		labelMLevel.text = opponentData.my.grade.ToString ();
		labelMIntegral.text = opponentData.my.integral.ToString ();
		labelMServer.text = opponentData.my.server_name;

		if (opponentData.my.VIPIsTimeOut()) {
			meVipLabel.gameObject.SetActive (false);
		} else {
			meVipLabel.text = opponentData.my.vip_grade.ToString ();
		}

		mePage = 1;
		int count = 0;
		// At most five troop slots are filled here; more than five shows the next button for the
		// second page.
		if (opponentData.my.organisms.Count > 5) {
			count = 5;
			myNextButton.gameObject.SetActive(true);
		} else {
			myNextButton.gameObject.SetActive(false);
			count = opponentData.my.organisms.Count;
		}
		// A URL avatar becomes a sprite name by taking the text after the last "/" and removing
		// ".jpg": ".../head_3.jpg" gives "head_3". Any other value is used as the sprite name
		// directly.
		if (opponentData.my.fid.Contains ("http")) {
			string headIcon = opponentData.my.fid;
			int index = headIcon.LastIndexOf ("/");
			string iconName = headIcon.Substring(index+1).Replace(".jpg","");
			meIco.spriteName = iconName;
		} else {
			meIco.spriteName = opponentData.my.fid;
		}

		for (int i = 0; i < count; i++) {
			meOrgIco[i].mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(opponentData.my.organisms[i].oid);
			meOrgQuality[i].spriteName = "quality_" + opponentData.my.organisms[i].qid;
			meOrgQuality[i].alpha = 1;
		}

		// Slots from count up to index 4 get the lock texture, and their quality frames are
		// hidden.
		if (count < 4) {
			for (int i = count; i < 5; i++) {
				meOrgIco[i].mainTexture = (Resources.Load("PVZ/Texture/BackGround/ico_plantLock") as Texture2D);
				meOrgQuality[i].alpha = 0;
			}
		}

	}

	private void ShowPlayer()
	{
		labelPName.text = opponentData.opponent.nickname;
		labelPLevel.text = opponentData.opponent.grade.ToString ();
		labelPIntegral.text = opponentData.opponent.integral.ToString ();
		labelPServer.text = opponentData.opponent.server_name;

		if (opponentData.opponent.VIPIsTimeOut()) {
			playerVipLabel.gameObject.SetActive(false);
		} else {
			playerVipLabel.text = opponentData.opponent.vip_grade.ToString ();
		}

		playerPage = 1;
		int count = 0;
		if (opponentData.opponent.organisms.Count > 5) {
			count = 5;
			playerNextButton.gameObject.SetActive(true);
		} else {
			playerNextButton.gameObject.SetActive(false);
			count = opponentData.opponent.organisms.Count;
		}

		// Same URL-to-sprite-name rule as in ShowMe.
		if (opponentData.opponent.fid.Contains ("http")) {
			string headIcon = opponentData.opponent.fid;
			int index = headIcon.LastIndexOf ("/");
			string iconName = headIcon.Substring(index+1).Replace(".jpg","");
			playerIco.spriteName = iconName;
		} else {
			playerIco.spriteName = opponentData.opponent.fid;
		}

		for (int i = 0; i < count; i++) {
			playerOrgIco[i].mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(opponentData.opponent.organisms[i].oid);
			playerOrgQuality[i].spriteName = "quality_" + opponentData.opponent.organisms[i].qid;
			playerOrgQuality[i].alpha = 1;
		}

		if (count < 4) {
			for (int i = count; i < 5; i++) {
				playerOrgIco[i].mainTexture = (Resources.Load("PVZ/Texture/BackGround/ico_plantLock") as Texture2D);
				playerOrgQuality[i].alpha = 0;
			}
		}
	}

	/// <summary>
	/// All four slots are used here, unlike the preliminary window: N rewards hide slots N through
	/// 3 for N from 1 to 3. The amount label takes the entry whose index field is 1.
	/// </summary>
	private void ShowReward()
	{
		if (preliminaryData.reward.Count == 0) {
			return;
		}
		
		if(preliminaryData.reward.Count == 3)
		{
			icoReward[3].gameObject.SetActive(false);
		}
		
		if(preliminaryData.reward.Count == 2)
		{
			icoReward[2].gameObject.SetActive(false);
			icoReward[3].gameObject.SetActive(false);
		}
		
		if(preliminaryData.reward.Count == 1)
		{
			icoReward[1].gameObject.SetActive(false);
			icoReward[2].gameObject.SetActive(false);
			icoReward[3].gameObject.SetActive(false);
		}
		
		// Stops at icoReward.Length, so extra rewards are ignored; a null entry hides its slot.
		for (int i = 0; i < preliminaryData.reward.Count; i++) {
			if(i >= icoReward.Length)
			{
				return;
			}
			
			if(preliminaryData.reward[i]!=null)
			{
				if(preliminaryData.reward[i].index == 1)
				{
					labelRewardCount.text = preliminaryData.reward[i].amount.ToString();
				}
				icoReward[i].mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(preliminaryData.reward[i].id);
			}else{
				icoReward[i].gameObject.SetActive(false);
			}
		}
	}

	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);

		if (gameObjName == "Button_back") {
			hideWindow();
		}
		if (gameObjName == "Attack") {
			// The control is looked up from UIControlManager instead of being stored, and the
			// shown opponent is passed as the challenge target.
			CrossServerControl crossServerControl = GameManager.GetInstance().UIControlManager.GetControl<CrossServerControl>() as CrossServerControl;
			crossServerControl.RequestChallengeCrossServer(opponentData.opponent);
		}

		// These names, including "palyerNext", must match the button objects in the scene.
		if (gameObjName == "palyerNext") {
			playerNextPage();
		}
		if (gameObjName == "meNext") {
			MyTroopsNextPage();
		}

	}

	/// <summary>
	/// Acts only with more than five troops. It first locks all five slots. Going from page 1 to 2
	/// mirrors the button with x scale -1 and fills slots from entry 5 onward; with 7 troops,
	/// entries 5 and 6 go to slots 0 and 1, and slots 2–4 stay locked. Going from page 2 to 1
	/// restores the first five and the button's normal scale.
	/// </summary>
	private void playerNextPage()
	{
		if (opponentData.opponent.organisms.Count > 5) {
			for (int i = 0; i < 5; i++) {
				playerOrgIco[i].mainTexture = (Resources.Load("PVZ/Texture/BackGround/ico_plantLock") as Texture2D);
				playerOrgQuality[i].alpha = 0;
			}

			if(playerPage == 1)
			{
				buttonPNext.transform.localScale = new Vector3(-1,1,1);

				for (int i = 5; i < opponentData.opponent.organisms.Count; i++) {
					playerOrgIco[i-5].mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(opponentData.opponent.organisms[i].oid);
					playerOrgQuality[i-5].spriteName = "quality_" + opponentData.opponent.organisms[i].qid;
					playerOrgQuality[i-5].alpha = 1;
				}
				playerPage = 2;
				return;
			}

			if(playerPage == 2)
			{
				buttonPNext.transform.localScale = new Vector3(1,1,1);
				for (int i = 0; i < 5; i++) {
					playerOrgIco[i].mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(opponentData.opponent.organisms[i].oid);
					playerOrgQuality[i].spriteName = "quality_" + opponentData.opponent.organisms[i].qid;
					playerOrgQuality[i].alpha = 1;
				}
				
				playerPage = 1;
				return;
			}
		}
	}
	
	/// <summary>
	/// Same paging as playerNextPage, applied to the player's own troops with mePage and
	/// buttonMNext.
	/// </summary>
	private void MyTroopsNextPage()
	{
		if (opponentData.my.organisms.Count > 5) {
			for (int i = 0; i < 5; i++) {
				meOrgIco[i].mainTexture = (Resources.Load("PVZ/Texture/BackGround/ico_plantLock") as Texture2D);
				meOrgQuality[i].alpha = 0;
			}
			
			if(mePage == 1)
			{
				buttonMNext.transform.localScale = new Vector3(-1,1,1);

				for (int i = 5; i < opponentData.my.organisms.Count; i++) {
					meOrgIco[i-5].mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(opponentData.my.organisms[i].oid);
					meOrgQuality[i-5].spriteName = "quality_" + opponentData.my.organisms[i].qid;
					meOrgQuality[i-5].alpha = 1;
				}
				mePage = 2;
				return;
			}
			
			if(mePage == 2)
			{
				buttonMNext.transform.localScale = new Vector3(1,1,1);
				for (int i = 0; i < 5; i++) {
					meOrgIco[i].mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(opponentData.my.organisms[i].oid);
					meOrgQuality[i].spriteName = "quality_" + opponentData.my.organisms[i].qid;
					meOrgQuality[i].alpha = 1;
				}
				
				mePage = 1;
				return;
			}
		}
	}

	/// <summary>
	/// Tweens meObj and playerObj to the world positions of point1 and point2 with ease-out.
	/// </summary>
	private void MoveToCenter()
	{
		Vector3 pos = point1.transform.position;
		iTween.MoveTo(meObj, iTween.Hash("position", pos,"easetype", iTween.EaseType.easeOutQuad));

		Vector3 pos2 = point2.transform.position;
		iTween.MoveTo(playerObj, iTween.Hash("position", pos2,"easetype", iTween.EaseType.easeOutQuad));
	}

}
