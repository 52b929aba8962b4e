/*
 * Shows the result screen after a battle. BattleCtrl calls one of four Init methods chosen by
 * battle type. Each one sets up the full-screen return button, the watch-again button, the
 * cross-server panel, the win or lose animation, the creature cards, the hint text and the reward
 * list. A win needs die_status 0 and is_winning 1; any other report takes the losing branch.
 * Post-battle creature data is kept in afterBattleOrgInfoList and copied into the warehouse only
 * when the Combie, Talent or Return button is pressed. Rewards are added to the warehouse as their
 * buttons are built.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleResultWindow : NGUI_windowBase {
	public GameObject ScuessAnimation = null;
	public GameObject FailAnimation = null;
	public GameObject ImproveRoot = null;
	
	public GameObject CrossServerRoot = null;
	public GameObject RewardRoot = null;
	public UIGrid MyBattleOrgRoot = null;
	public UIGrid RewardItemRoot = null;
	public UILabel ZombieRunLabel = null;
	
	public BattleRewardButton BattleRewardTemplate;
	public BattleOrgButton BattleOrgTemplate;
	public CrossServerBattlePlayerWin CrossServerPlayerRoot;
	public UILabel HintLabel;
	/// <summary>
	/// Set by AddMyBattleOrgButton or UpdateMyBattleOrgButton and read by UpdateOrgInWareHouse. It
	/// stays null if no creature list was supplied.
	/// </summary>
	private OrganismInfoListNetData afterBattleOrgInfoList = null;
	
	public UIButton WatchAgain = null;
	
	public UISprite SeperateLine;
	
	public NGUI_buttonBase ReturnButton;
	public UILabel ReturnHintLabel = null;
	public UILabel ReturnText = null;
	
	protected override void Start()
	{
		base.Start();
		// When is_new is 1, every collider under ImproveRoot is disabled so those buttons cannot
		// be clicked.
		if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1) {
			foreach (BoxCollider item in ImproveRoot.GetComponentsInChildren<BoxCollider>()) {
				item.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Stretches the return button's collider to the screen size so a click anywhere reaches it.
	/// Its centre is moved to z -5 when is_new is 1, otherwise to z -3.
	/// </summary>
	private void ShowReturnButton()
	{
			ReturnHintLabel.gameObject.SetActive(true);
			(ReturnButton.collider as BoxCollider).size = new Vector3(Screen.width, Screen.height, 1.0f);
			var vec = (ReturnButton.collider as BoxCollider).center;
		if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1) {
			
			(ReturnButton.collider as BoxCollider).center = new Vector3(vec.x, vec.y, -5.0f);
	} else 
		(ReturnButton.collider as BoxCollider).center = new Vector3(vec.x, vec.y, -3.0f);
	}
	
	private void SetSeperateLineState(bool isShow)  {
		SeperateLine.gameObject.SetActive(isShow);
	}
	
	private void SetWatchAgainButton(bool isShow) {
		
		WatchAgain.gameObject.SetActive(isShow);
	}
	/// <summary>
	/// 显示战斗结果是获取到的奖励物品
	/// </summary>
	private void AddRewardButton(BattleRewardData rewards) {
		// Null rewards only log an error, and the reward root is not shown.
		if (rewards == null) {
			UnityEngine.Debug.LogError("there is no rewards...........");
			return;
			
		}
		SetRewardRootState(true);
		
		//添加获得的卡牌
		if (rewards.organisms != null) {
			foreach (RewardOrginfo org in rewards.organisms) {
				 
				// Each creature is added to the warehouse before its button is cloned from the
				// template and parented under the reward grid.
				GameManager.GetInstance().WareHouseManager.AddOrgansim(org);
				GameObject buttonObj = GameObject.Instantiate(BattleRewardTemplate.gameObject) as GameObject;
				buttonObj.SetActive(true);
				buttonObj.transform.parent = RewardItemRoot.transform;
				buttonObj.transform.localScale = Vector3.one;
				buttonObj.transform.localPosition = Vector3.zero;
				BattleRewardButton rewardItemButton = buttonObj.GetComponent<BattleRewardButton>();
			
				rewardItemButton.InitRewardItem(org);	
			}
		}
		//添加获得工具
		if (rewards.tools != null) {
			foreach (RewardToolInfo tool in rewards.tools) {
				// Tools are added to the warehouse with their amount, then shown with the same
				// template as creatures.
				GameManager.GetInstance().WareHouseManager.AddTool(tool.id, tool.amount);
				GameObject buttonObj = GameObject.Instantiate(BattleRewardTemplate.gameObject) as GameObject;
				buttonObj.SetActive(true);
				buttonObj.transform.parent = RewardItemRoot.transform;
				buttonObj.transform.localScale = Vector3.one;
				buttonObj.transform.localPosition = Vector3.zero;
				BattleRewardButton rewardItemButton = buttonObj.GetComponent<BattleRewardButton>();
				rewardItemButton.InitRewardItem(tool);	
			}
		}
		
		// The grid is told to reposition once, after all buttons are parented.
		RewardItemRoot.repositionNow = true;
	}
	
	/// <summary>
	/// 添加自己出战生物的Button
	/// </summary>
	/// <param name='updateBattleOrgs'>
	/// Org.
	/// </param>
	private void AddMyBattleOrgButton(OrganismInfoListNetData updateBattleOrgs) {
		
		// A null list leaves afterBattleOrgInfoList as it was.
		if (updateBattleOrgs == null) {
			return;
		}
		
		afterBattleOrgInfoList = updateBattleOrgs;
		
		foreach (ChangeOrganismInfo org in updateBattleOrgs.orgs){
			GameObject orgButton = GameObject.Instantiate(BattleOrgTemplate.gameObject) as GameObject;
			orgButton.SetActive(true);
			orgButton.transform.parent = MyBattleOrgRoot.transform;
			orgButton.transform.localScale = Vector3.one;
			orgButton.transform.localPosition = Vector3.zero;
			var battleOrgButton = orgButton.GetComponent<BattleOrgButton>();
			
			battleOrgButton.InitBattleOrgButton(org);
			
			
			// A creature whose hp string is exactly "0" is removed from the plant team id list.
			if (org.hp == "0") {
				GameManager.GetInstance().GameSettingManager.GetPlantTeamId().Remove(org.id);
			}
						
		}
		MyBattleOrgRoot.repositionNow = true;
		
	}
	
	/// <summary>
	/// Builds the same cards as AddMyBattleOrgButton but leaves them inactive and does not
	/// reposition the grid. This is used on the losing branches, where the list is still stored for
	/// the warehouse update.
	/// </summary>
	private void UpdateMyBattleOrgButton(OrganismInfoListNetData updateBattleOrgs) {
		
		UnityEngine.Debug.Log("fail uodate");
		if (updateBattleOrgs == null) {
			return;
		}
		
		UnityEngine.Debug.Log("nout null uodate");
		afterBattleOrgInfoList = updateBattleOrgs;
		
		foreach (ChangeOrganismInfo org in updateBattleOrgs.orgs){
			GameObject orgButton = GameObject.Instantiate(BattleOrgTemplate.gameObject) as GameObject;
			orgButton.transform.parent = MyBattleOrgRoot.transform;
			orgButton.transform.localScale = Vector3.one;
			orgButton.transform.localPosition = Vector3.zero;
			
			var battleOrgButton = orgButton.GetComponent<BattleOrgButton>();
			
			battleOrgButton.InitBattleOrgButton(org);
			
			orgButton.SetActive(false);
			
			// Unlike the winning path, this checks that the team id list is not null before
			// removing the creature.
			if (org.hp == "0" && GameManager.GetInstance().GameSettingManager.GetPlantTeamId() != null) {
				GameManager.GetInstance().GameSettingManager.GetPlantTeamId().Remove(org.id);
			}
		}
		
	}
	/// <summary>
	/// Applies each post-battle creature record to the warehouse copy with the same id. Ids not
	/// found in the warehouse are skipped.
	/// </summary>
	private void UpdateOrgInWareHouse()
	{
		UnityEngine.Debug.Log("update org HP");
		if(afterBattleOrgInfoList != null && afterBattleOrgInfoList.orgs != null)
		{
			UnityEngine.Debug.Log("not null");
			foreach (ChangeOrganismInfo org in afterBattleOrgInfoList.orgs){	
				UnityEngine.Debug.Log("enter choose hp");
				var updateOrg = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(org.id);
				if (updateOrg != null) {
					UnityEngine.Debug.Log("org  id:::"+updateOrg.Id);
					UnityEngine.Debug.Log("handle update org HP");
					updateOrg.ChangeOrganismInfo(org);
				}
				
				
			}
			
		}
	}
	
	private void PlayWinAnimation()
	{
		ScuessAnimation.SetActive(true);
	}
	
	private void PlayLoseAnimation()
	{
		FailAnimation.SetActive(true);
	}
	
	private void SetHintLabel(string text)
	{
		if (!string.IsNullOrEmpty(text)) {
			HintLabel.gameObject.SetActive(true);
			HintLabel.text = text;
		} else {
			HintLabel.gameObject.SetActive(false);
		}
		
	}
	
	private void SetRewardRootState(bool isShow) {
		
		RewardRoot.SetActive(isShow);
		
	}
	
	private void SetImproveState(bool isShow){
		
		ImproveRoot.gameObject.SetActive(isShow);

	}
	
	private void SetCrossServerRootState(bool isShow, finalFightLog fightReport) {
		SetWatchAgainButton(isShow);
		CrossServerRoot.SetActive(isShow);
		if (isShow) {
			CrossServerPlayerRoot.InitCrossServerBattlePlayerInfo(fightReport);
		}
	}
	
	private void ShowZombieRunAwayLabel(bool isMoreTwentyTurns)
	{
		// The label appears 3.5 s after the call, and only when the flag is true.
		if(isMoreTwentyTurns)
			 UnityUtilty.WaitToPlay (3.5f, delegate {
				ZombieRunLabel.gameObject.SetActive(true);
			});
	}
	
	public void InitBattleResultWindowGeneralFight(OrganismInfoListNetData battleAfterOrgs, BattleType battleType, BattleRewardData rewardData, object battleReport) 
	{
		// The report is cast with as, so a report of another type makes the die_status access
		// below throw.
		BattleFightReport fightReport = battleReport as BattleFightReport;
		ShowReturnButton();
		SetWatchAgainButton(false);
		SetCrossServerRootState(false, null);
		if(fightReport.die_status == 0 && fightReport.is_winning == 1)
		{
			SetImproveState(false);
			PlayWinAnimation();
	
			AddMyBattleOrgButton(battleAfterOrgs);

			// In the arena mode the hint shows the rank from the report, and each text gets its
			// own label position.
			if (battleType == BattleType.DouJiground) {
				SetHintLabel(GameManager.GetInstance().LanguageManager.GetLanguageByName("@battleResult_Arena", fightReport.rank.ToString()));
				HintLabel.transform.localPosition = new Vector3(-176, 102f, -2f);
			} else 
				SetHintLabel(null);
			
		}
		else
		{
			
			PlayLoseAnimation();
			
			UnityEngine.Debug.Log("begin Add orgdate");
			
			UpdateMyBattleOrgButton(battleAfterOrgs);
			
			// On a loss, die_status 1 triggers the delayed label.
			ShowZombieRunAwayLabel((fightReport.die_status == 1));
			SetImproveState(true);
			
			if (battleType == BattleType.DouJiground) {
				SetHintLabel(GameManager.GetInstance().LanguageManager.GetLanguageByName("@battleResult_Arenafail", fightReport.rank.ToString()));
				HintLabel.transform.localPosition = new Vector3(-249.2f, 102f, -2f);
			} else 
				SetHintLabel(null);

		
		}
		// The separator and rewards are shown for both win and loss.
		SetSeperateLineState(true);
		AddRewardButton(rewardData);
	}
	
	public void InitBattleResultWindowForStoneDungeons(OrganismInfoListNetData battleAfterOrgs, BattleRewardData rewardData, object battleReport)
	{
		ShowReturnButton();
		// The stone dungeon report wraps its outcome in fightLog. No hint text is set on either
		// branch.
		StoneDungeonsCaveFightLog fightReport = battleReport as StoneDungeonsCaveFightLog;
		SetWatchAgainButton(false);
		SetCrossServerRootState(false, null);
		
		if(fightReport.fightLog.die_status == 0 && fightReport.fightLog.is_winning == 1)
		{
			SetImproveState(false);
			PlayWinAnimation();
	
			AddMyBattleOrgButton(battleAfterOrgs);
		}
		else
		{
			
			PlayLoseAnimation();
			
			UpdateMyBattleOrgButton(battleAfterOrgs);
			
			ShowZombieRunAwayLabel((fightReport.fightLog.die_status == 1));
			SetImproveState(true);

		}
		
		
		SetSeperateLineState(true);
		AddRewardButton(rewardData);
			
		
	}
	
	public void InitBattleResultWindowForTerritory(OrganismInfoListNetData battleAfterOrgs, object battleReport)
	{
		// The territory result adds no reward buttons.
		BattleFightReportInTerritory fightReport = battleReport as BattleFightReportInTerritory;
		SetWatchAgainButton(false);
		ShowReturnButton();
		SetCrossServerRootState(false, null);
		if(fightReport.fight.die_status == 0 && fightReport.fight.is_winning == 1)
		{
			SetImproveState(false);
			PlayWinAnimation();	
			
			AddMyBattleOrgButton(battleAfterOrgs);
			
			// The income shown is the report's honor minus the player's current honour. For
			// example, 1200 − 1000 shows 200. The player's honour is not changed here.
			int income = fightReport.honor - GameManager.GetInstance().PlayerManager.playerInfo.honour;
			SetHintLabel(GameManager.GetInstance().LanguageManager.GetLanguageByName("@battleResult_Territory", income.ToString()));
			HintLabel.transform.localPosition = new Vector3(-147.2f, 102f, -2f);
		}
		else
		{
			
			int income = fightReport.honor - GameManager.GetInstance().PlayerManager.playerInfo.honour;
			SetHintLabel(GameManager.GetInstance().LanguageManager.GetLanguageByName("@battleResult_Territoryfail", income.ToString()));
			HintLabel.transform.localPosition = new Vector3(-147.2f, 102f, -2f);
			PlayLoseAnimation();
			UpdateMyBattleOrgButton(battleAfterOrgs);
			SetImproveState(true);
		}
	}
	
	public void InitBattleResultWindowForCrossSever(bool isVisitMode, 
	                                                BattleType battleType, 
													OrganismInfoListNetData battleAfterOrgs, 
	                                                BattleRewardData battleReward,
	                                                object battleReport) {
		switch (battleType) {
		case BattleType.SpanServerPreliminary:
			
			// The preliminary round uses the same hint key with the report's upi on both win and
			// loss.
			BattleFightReport fightReport = battleReport as BattleFightReport;
			SetWatchAgainButton(false);
			ShowReturnButton();
			SetCrossServerRootState(false, null);
			if (battleAfterOrgs != null && battleAfterOrgs.orgs != null){
				UnityEngine.Debug.LogError("battleAfterOrgs---------------------------"+battleAfterOrgs.orgs.Count);
			}
			if(fightReport.die_status == 0 && fightReport.is_winning == 1)
			{
				SetImproveState(false);
				PlayWinAnimation();	
				
				AddMyBattleOrgButton(battleAfterOrgs);
				
				SetHintLabel(GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServerAttack02", fightReport.upi.ToString()));
				HintLabel.transform.localPosition = new Vector3(-147.2f, 102f, -2f);
			}
			else
			{
				SetHintLabel(GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServerAttack02", fightReport.upi.ToString()));
				HintLabel.transform.localPosition = new Vector3(-147.2f, 102f, -2f);
				
				PlayLoseAnimation();
				
				SetImproveState(true);
			}
			
			SetSeperateLineState(true);
			AddRewardButton(battleReward);
			break;
		case BattleType.SpanServerFinal:
			
			// The final shows watch-again and the cross-server player panel, and hides the reward
			// root and the hint.
			finalFightLog fightReportFinal = battleReport as finalFightLog;
			SetWatchAgainButton(true);
			SetRewardRootState(false);
			SetHintLabel(null);
			ShowReturnButton();
			SetCrossServerRootState(true, fightReportFinal);
			UnityEngine.Debug.LogError("--------fightReport---------"+fightReportFinal.assailant.vip_grade);
			SetSeperateLineState(false);
			break;
		}
		// This runs after the switch for both types, so the improve root ends up hidden even after
		// a preliminary loss.
		SetImproveState(false);
		ShowReturnButton();
	}
	
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);
		// Dispatches on the name of the clicked object. Each leaving button writes the post-battle
		// creature data into the warehouse before the battle data is cleared.
		switch(gameObjName){
		case "CombieButton":
			UpdateOrgInWareHouse();
			var wcw = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
			UnityEngine.Debug.LogError("--------------TalentButton-------------2--");
			// Opens the strengthening window on its evolve menu, then closes the battle windows
			// and clears all battle data.
			wcw.OpenWindow(StrentthMenuBtnType.evolve);
			UnityEngine.Debug.LogError("--------------TalentButton---------------");
			var bc = GameManager.GetInstance().UIControlManager.GetControl<BattleCtrl>();
			bc.CloseWindow();
			GameManager.GetInstance().BattleManager.CleanAllBattleData();
			break;
		case "TalentButton":
			UpdateOrgInWareHouse();
			var twc = GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl;
			UnityEngine.Debug.LogError("--------------CombieButton---------2------");
			// The battle is closed and cleared only if the talent window reports that it opened.
			if (twc.OpenTalentWindow()) {
				UnityEngine.Debug.LogError("--------------CombieButton---------------");
				var bc2 = GameManager.GetInstance().UIControlManager.GetControl<BattleCtrl>();
				bc2.CloseWindow();
				GameManager.GetInstance().BattleManager.CleanAllBattleData();
			}
			break;
		case "WatchAgain":
			// Hides this window, clears the field and replays the same battle.
			HideWindow(true);
			GameManager.GetInstance().BattleManager.CleanBattleField();
			GameManager.GetInstance().BattleManager.ReStartPlayBattle();
			break;
		case "Return":
			UpdateOrgInWareHouse();
			// Nothing beyond the warehouse update happens when no quit handler is registered.
			if (GameManager.GetInstance().BattleManager.OnQuitBattleEvent != null) {
				var battleType = GameManager.GetInstance().BattleManager.GetCurrentBattleType();
				
				if (battleType == BattleType.Myhunt || battleType == BattleType.Frihunt || 
				    battleType == BattleType.Darkhunt) {
					// Hunt-type battles reduce hunt_count by one, never below zero.
					if (GameManager.GetInstance().PlayerManager.playerInfo.hunt_count > 0)
						GameManager.GetInstance().PlayerManager.playerInfo.hunt_count --;
					
					
				}
				// The clear handler is stored before the quit event fires and before
				// CleanAllBattleData. When run, it closes the battle windows and, for an Frihunt
				// battle with is_new 1, dispatches a "fighting is over" message.
				GameManager.GetInstance().BattleManager.BattleClearEventHandle = delegate {
					if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1 && battleType == BattleType.Frihunt) {
						NGUIMessage msg = new NGUIMessage();
						msg.ExtralMessage = "fighting is over";
						GameManager.GetInstance().WindowEventManager.DispatchMessage(msg);
						UnityEngine.Debug.LogError("DispatchMessage  finght is over..........."+battleType);
					}
					BattleCtrl bctrl = GameManager.GetInstance().UIControlManager.GetControl<BattleCtrl>() as BattleCtrl;
					bctrl.CloseWindow();
				};
				// The quit handler receives BattleManager's current report data.
				GameManager.GetInstance().BattleManager.OnQuitBattleEvent(GameManager.GetInstance().BattleManager.GetCurrentBattleReportData());
				
				GameManager.GetInstance().BattleManager.CleanAllBattleData();
			}

			break;

		}
	}
}
