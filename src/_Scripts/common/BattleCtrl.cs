/*
 * Runs the battle screens: a title bar, the battle scene window and a result window, each opened
 * through the NGUI manager and kept in a field so CloseWindow can hide whichever exist.
 * InitBattleWindow opens the title first, then the scene; opening the scene closes the
 * plant-choosing control and the main window and switches to the fight music. BattleEndHandle
 * opens the result window, initialises it according to the battle type, and then runs the caller's
 * end callback. The remaining public methods forward to the scene window and do nothing, or return
 * null, until it has been opened.
 */
using System;
using UnityEngine;

public class BattleCtrl : ControlBase  {
	
	/// <summary>
	/// Set only by OpenBattleSceneWindow. ResetBattleWindow uses it without a null check, so
	/// InitBattleWindow must have run first.
	/// </summary>
	private BattleWindow battleWindow;
	
	/// <summary>
	/// Reassigned each time a title window is opened. For boss fights it is also handed to
	/// BattleManager.battleTitle.
	/// </summary>
	public BattleTitle battleTitleWin = null;
	
	private BattleResultWindow battleResultWin = null;
	
	public BattleCtrl() {
	}
	
	public override string GetControlName()
	{
		return this.GetType().ToString();
	}
	
	public override void CloseWindow()
	{
		// The base close runs first, then each window that was ever opened is hidden. The fields
		// are not cleared afterwards, so a later close hides the same windows again.
		base.CloseWindow();
		if (battleWindow != null) {
			battleWindow.HideWindow(true);
		}
		
		if (battleTitleWin != null) {
			battleTitleWin.HideWindow(true);
		}
		
		if (battleResultWin != null) {
			battleResultWin.HideWindow(true);
		}
		
	}
	
	/// <summary>
	/// Returns null until the scene window has been opened.
	/// </summary>
	public GameObject GetBattleRoot() {
		if (battleWindow != null) {
			return battleWindow.BattleObjectRoot;
		}
		return null;
	}
	
	/// <summary>
	/// 重置战斗数据
	/// </summary>
	public void ResetBattleWindow(BattleFightReport battleData, BattleType battleType, bool isBossFight, float bossSize) {
		// Needs battleWindow from an earlier InitBattleWindow; otherwise this throws a null
		// reference.
		battleWindow.ResetBattleWindow(battleType, battleData, isBossFight, bossSize);
	}
	
	/// <summary>
	/// Inits the window with data.
	/// </summary>
	/// <param name='battleData'>
	/// 战斗的结果数据
	/// </param>
	public void InitBattleWindow(BattleFightReport battleData, BattleType battleType, bool isBossFight, float bossSize) {
		
		// The title window is opened before the scene window.
		OpenBattleTitleWindow(isBossFight,battleType);
		OpenBattleSceneWindow(battleData, battleType, isBossFight, bossSize);
		
	}
	
	/// <summary>
	/// Opens the battle title window.
	/// </summary>
	/// <param name='Isbossfight'>
	/// Isbossfight.
	/// </param>
	private void OpenBattleTitleWindow(bool Isbossfight,BattleType battleType) {
		battleTitleWin = GameManager.GetInstance().NGUIManager.OpenWindow<BattleTitle>("BattleTitle");
		if (Isbossfight) {
			// The boss title is built from the fubeninfo stored on ChoosePlantCtrl, not from the
			// battle data passed in.
			GameManager.GetInstance().BattleManager.battleTitle = battleTitleWin;
			ChoosePlantCtrl wcp =GameManager.GetInstance().UIControlManager.GetControl("ChoosePlantCtrl") as ChoosePlantCtrl;
			battleTitleWin.ShowBossTitle(wcp.storefubeninfo);
		} else {
			switch (battleType) {
			case BattleType.SpanServerFinal:
				
				// The final's report comes from BattleManager's current report, not from the
				// battleData argument. The as cast yields null if that report is a different type.
				finalFightLog fightReport = GameManager.GetInstance().BattleManager.GetCurrentBattleReportData() as finalFightLog;
				
				battleTitleWin.InitUIData(GetPlayerInfo(fightReport.assailant), GetPlayerInfo(fightReport.defender));
				break;
			case BattleType.DouJiground:
			case BattleType.LingDi:
			case BattleType.SpanServerPreliminary:
				// These modes show the local player against the opponent info held by
				// BattleManager.
				battleTitleWin.InitUIData(GameManager.GetInstance().PlayerManager.playerInfo, GameManager.GetInstance().BattleManager.BattleOpponentInfo);
				break;
			default:
				
				// All other modes show only the local player.
				battleTitleWin.InitUIData(GameManager.GetInstance().PlayerManager.playerInfo);
				break;
			}
			
		}
	}
	
	/// <summary>
	/// Builds a PlayerInfo from cross-server player data, copying the name, level and VIP fields
	/// and deriving head_id from fid.
	/// </summary>
	private PlayerDataClass.PlayerInfo GetPlayerInfo(CrossServerFinalGuessPlayerInfoData playerInfo) {
		PlayerDataClass.PlayerInfo generalInfo = new PlayerDataClass.PlayerInfo();
		generalInfo.name = playerInfo.nickname;
		generalInfo.level = playerInfo.grade;
		// For a URL, takes the text after the last slash and strips ".jpg" before converting. For
		// example, a fid ending in "/42.jpg" gives "42.jpg", then "42", then 42.
		if (playerInfo.fid.Contains("http")) {
			int lastIndex = playerInfo.fid.LastIndexOf("/");
			string str = playerInfo.fid.Substring(lastIndex + 1).Replace(".jpg", string.Empty);
			generalInfo.head_id = UnityUtilty.ConvertData<int>(str);
		} else {
			// Otherwise fid itself is converted to the numeric head id.
			generalInfo.head_id = UnityUtilty.ConvertData<int>(playerInfo.fid);
		}
		
		generalInfo.VIP_endtime = playerInfo.vip_etime;
		generalInfo.VIP_level = playerInfo.vip_grade;
		
		return generalInfo;
	}
	
	
	/// <summary>
	/// Closes the main window.
	/// </summary>
	private void CloseMainWindow() {
		MainWindowControl mainCtrl = GameManager.GetInstance().UIControlManager.GetControl("MainWindowControl") as MainWindowControl;
		mainCtrl.CloseWindow();
		
	}
	/// <summary>
	/// Opens the battle scene window.
	/// </summary>
	/// <param name='battleData'>
	/// Battle data.
	/// </param>
	private void OpenBattleSceneWindow(BattleFightReport battleData, BattleType battleType, bool isBossFight, float bossSize) {
		
		// The plant-choosing window is closed before the battle window opens.
		ChoosePlantCtrl wcp =GameManager.GetInstance().UIControlManager.GetControl("ChoosePlantCtrl") as ChoosePlantCtrl;
		wcp.CloseWindow();
		GameManager.GetInstance().AudioManager.CreateBackMusic("fight");
		battleWindow = GameManager.GetInstance().NGUIManager.OpenWindow<BattleWindow>("BattleWindow");
		battleWindow.InitBattleWindow(battleType, battleData, isBossFight, bossSize);
		// The main window is closed only after the battle window has been opened and initialised.
		CloseMainWindow();
	}
	
	/// <summary>
	/// Opens the battle result window.
	/// </summary>
	private void OpenBattleResultWindow(bool isVisitBattle, object battleReport, BattleRewardData battleReward, OrganismInfoListNetData updateOrgsInfo, BattleType battleType) {
		battleResultWin = GameManager.GetInstance().NGUIManager.OpenWindow<BattleResultWindow>("BattleResultWindow");
		if (battleResultWin != null) {
			// Both cross-server types share one initialiser, which switches on the type again.
			// Territory and Bijou have their own initialisers, and every other type uses the
			// general one.
			switch (battleType) {
			case BattleType.SpanServerPreliminary:
			case BattleType.SpanServerFinal:
				battleResultWin.InitBattleResultWindowForCrossSever(isVisitBattle, battleType, updateOrgsInfo, battleReward, battleReport);
				break;
			case BattleType.LingDi:
				battleResultWin.InitBattleResultWindowForTerritory(updateOrgsInfo, battleReport);
				break;
			case BattleType.Bijou:
				battleResultWin.InitBattleResultWindowForStoneDungeons(updateOrgsInfo, battleReward, battleReport);
				break;
			default:
				battleResultWin.InitBattleResultWindowGeneralFight(updateOrgsInfo, battleType, battleReward, battleReport);
				break;
			}
		}
	}
	
	/// <summary>
	/// Battles the end handle.
	/// </summary>
	public void BattleEndHandle(bool isSkip, bool isVisitMode, 
	                            object battleReport, 
	                            BattleType battleType, 
	                            OrganismInfoListNetData orgUpdateInfoList, 
	                            BattleRewardData battleReward, 
	                           	System.Action OnBattleEndEvent) {
		
		// The result window is opened before the caller's callback runs, so the callback sees it
		// already open.
		OpenBattleResultWindow(isVisitMode, battleReport, battleReward, orgUpdateInfoList, battleType);
		if (OnBattleEndEvent != null) {
			OnBattleEndEvent();
		}
		
	}
	/// <summary>
	/// 播放战斗开始动画
	/// </summary>
	public void PlayBattleStartAnimation(Action OnStartBattleAnimationOver) {
		// If the scene window was never opened, nothing plays and the callback is never invoked.
		if (battleWindow != null) {
			battleWindow.PlayBattleStartAnimation(OnStartBattleAnimationOver);
		}
		
	}
	
	/// <summary>
	/// Returns null when there is no scene window to create the text in.
	/// </summary>
	public PVZ_hitTextCtrl CreateHitText(PVZ_organisms_ctrl OrgCtrl, string text, bool isFear) {
		if (battleWindow != null) {
			return battleWindow.CreateHitText(OrgCtrl, text, isFear);
		}
		return null;
	}
	
}
