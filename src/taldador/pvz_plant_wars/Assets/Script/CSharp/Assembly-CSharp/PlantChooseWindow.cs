/*
 * Lets the player choose which owned plants form a battle team, paints the team slots as filled,
 * free, openable or locked, and on confirmation sends the chosen ids to the server or to a
 * callback. One of the Init/Set methods stores the battle type, request url and hash, and
 * callbacks. begin() reads battleType and opengridNum, so these must be set before it runs.
 * begin() builds common_saveteam_list for the battle type, then InitWindowPlantChoose fills the
 * labels, the owned-plant grid and the team slots. Slot capacity is counted in grid units: each
 * plant adds its base GridNum to battlegridNum, which is compared with opengridNum. Clicks arrive
 * by object name in buttonEventBase, and "ButtonBegin" leads through RequestStartBattle to
 * CreateNetRequest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlantChooseWindow : NGUI_windowBase
{
	public Transform MyPlantRoot1;

	public Transform BattleStarBtton;

	/// <summary>
	/// Monsters shown by the non-Bijou "ButtonShow" path; only InitChoosePlantWindowForBattle sets
	/// it.
	/// </summary>
	private List<MonsterInfo> monsterInfos;

	/// <summary>
	/// Warehouse ids of the current team, in slot order: entry i is drawn on battleButtonList[i].
	/// For new hunt players it is set to null, which makes InitBattlePlant return early and
	/// CreateNetRequest do nothing.
	/// </summary>
	public List<int> common_saveteam_list;

	/// <summary>
	/// Base ids whose GridNum values InitUIText adds into battlegridNum.
	/// </summary>
	public List<int> plantPid_list;

	/// <summary>
	/// Team slot buttons; slots after the team members are painted as free, openable or locked.
	/// </summary>
	public GameObject[] battleButtonList;

	/// <summary>
	/// Gold cost to open the next slot, indexed by the player's open_cave_grid and parallel to
	/// openlevel (ten entries each); for example, open_cave_grid 4 gives 9000.
	/// </summary>
	private int[] opengold = new int[]
	{
		0,
		0,
		100,
		1000,
		9000,
		60000,
		120000,
		180000,
		240000,
		300000
	};

	/// <summary>
	/// Player level needed to open the next slot, indexed like opengold; for example,
	/// open_cave_grid 3 needs level 5.
	/// </summary>
	private int[] openlevel = new int[]
	{
		1,
		1,
		1,
		5,
		10,
		30,
		40,
		50,
		60,
		70
	};

	public List<OrganismsInfo> MyPlantList;

	public GameObject MyPlantRoot;

	public GameObject PlantPrefab;

	public GameObject PerchPrefab;

	public UICheckbox GameMode_easy;

	public UICheckbox GameMode_normal;

	public UICheckbox GameMode_hard;

	public GameObject HardTypeRoot;

	public GameObject VIPAndDownInfoRoot;

	public GameObject ShengYuCount;

	public GameObject commonModel;

	public GameObject starModel;

	public List<GameObject> myplantbuttons;

	public UILabel battleplantNum;

	public UILabel battlenumText;

	public UILabel challengeNumText;

	public UILabel challengeNum;

	public UILabel ButtonBegin;

	public UILabel ButtonShow;

	public UILabel ButtonVIP;

	public UILabel box_easy;

	public UILabel box_hard;

	public UILabel box_normal;

	public UILabel chooseplantText;

	/// <summary>
	/// Total GridNum of the team members; begin, InitBattleButton, InitBattlePlant and InitUIText
	/// each recompute or add to it.
	/// </summary>
	public int battlegridNum;

	/// <summary>
	/// Grid units available to the team. LingDi fixes it at 2; for other types InitUIText and
	/// InitBattlePlant overwrite it with open_cave_grid.
	/// </summary>
	public int opengridNum;

	public BattleType battleType;

	/// <summary>
	/// Request parameters sent with url; CreateNetRequest creates it if none was passed in.
	/// </summary>
	private Hashtable hash;

	/// <summary>
	/// When null or empty, CreateNetRequest sends nothing and only hides the window.
	/// </summary>
	private string url;

	private Action OnPlantChooseWindowCloseEvent;

	private Action<string> OnPlantChooseWindowOkEvent;

	/// <summary>
	/// For LingDi, InitUIText shows this value in battleplantNum; the DouJiground path never stores
	/// it.
	/// </summary>
	private object par1;

	private object par2;

	public GameObject[] Ico_InIco = new GameObject[4];

	/// <summary>
	/// Root1 to Root5 each hold one row of up to ten owned-plant buttons, filled in order by
	/// InitMyPlantButton.
	/// </summary>
	public GameObject Root1;

	public GameObject Root2;

	public GameObject Root3;

	public GameObject Root4;

	public GameObject Root5;

	/// <summary>
	/// Supplies the one-, two- and three-star monster id lists for the Bijou "ButtonShow" path.
	/// </summary>
	private StoneFuBenInfo storefubeninfo;

	/// <summary>
	/// Taken from starModel in begin for Bijou; it supplies the Bijou difficulty and handles
	/// ButtonAdd and ButtonReduce.
	/// </summary>
	public StoneDungeonsGameModeAdjust stoneDungeonsGameModeAdjust;

	/// <summary>
	/// Reused between clicks: it is cleared rather than reallocated on each "ButtonShow".
	/// </summary>
	private List<MonsterBaseInfo> StoreFuBenmonsterinfo;

	private int shengyu;

	/// <summary>
	/// Number of leading slots InitBattleButton paints as usable; only the hunt-type branch of
	/// begin sets it, so other types leave it at 0.
	/// </summary>
	private int totalshengyu;

	/// <summary>
	/// Snapshot of battlegridNum taken right after InitBattleButton recounts it.
	/// </summary>
	private int copybattlegridNum;

	/// <summary>
	/// Stores only the dungeon info, hash and url; battleType is not assigned here, so it keeps
	/// whatever value it already had.
	/// </summary>
	public void InitChoosePlantWindowForStoreFuBenBattle(ChoosePlantCtrl choosePlantControl, StoneFuBenInfo storefubeninfo, BattleType battleType, string url, Hashtable hash)
	{
		this.storefubeninfo = storefubeninfo;
		this.hash = hash;
		this.url = url;
	}

	public void InitChoosePlantWindowForBattle(ChoosePlantCtrl choosePlantControl, List<MonsterInfo> monsters, StoneFuBenInfo storefubeninfo, BattleType battleType, string url, Hashtable hash)
	{
		this.monsterInfos = monsters;
		this.storefubeninfo = storefubeninfo;
		this.battleType = battleType;
		this.hash = hash;
		this.url = url;
		// LingDi fixes capacity at 2 grid units; InitUIText and InitBattlePlant skip their
		// open_cave_grid overwrite for LingDi, so this value survives.
		if (battleType == BattleType.LingDi)
		{
			this.opengridNum = 2;
		}
	}

	/// <summary>
	/// The two callbacks stored here are fired by "Buttonclose" and by CreateNetRequest
	/// respectively.
	/// </summary>
	public void InitChoosePlantWindowForLayoutRanks(ChoosePlantCtrl choosePlantControl, object par1, object par2, BattleType battleType, Action OnPlantChooseWindowCloseEvent, Action<string> OnPlantChooseWindowOkEvent)
	{
		this.battleType = battleType;
		// For DouJiground, par1 is left unchanged.
		if (battleType != BattleType.DouJiground)
		{
			this.par1 = par1;
		}
		this.par2 = par2;
		this.OnPlantChooseWindowOkEvent = OnPlantChooseWindowOkEvent;
		this.OnPlantChooseWindowCloseEvent = OnPlantChooseWindowCloseEvent;
		if (battleType == BattleType.LingDi)
		{
			this.opengridNum = 2;
		}
	}

	/// <summary>
	/// Only stores the values; they reach the labels when InitUIText runs for LingDi during begin.
	/// </summary>
	public void SetChallengeTimesInfoForTerritory(string challengeCost, string leftChallengeTimes)
	{
		this.par1 = challengeCost;
		this.par2 = leftChallengeTimes;
	}

	/// <summary>
	/// An openGridNum of 10 is the value that makes begin load the saved team for World battles;
	/// fubeninfo is not stored.
	/// </summary>
	public void SetChoosePlantWindowForWorldFuBen(BattleType battleType, WorldFuBenInfo fubeninfo, int openGridNum)
	{
		this.opengridNum = openGridNum;
		this.battleType = battleType;
	}

	/// <summary>
	/// Reads the checkboxes in order: easy, then normal, otherwise hard. Each call also plays a
	/// click sound and writes the difficulty into CaveCtrl, with Challengetype 1, 2 or 3.
	/// OpendownInfo and CreateNetRequest call it too, so those side effects repeat there.
	/// </summary>
	public HardType GetCurrentHardType()
	{
		CaveCtrl caveCtrl = GameManager.GetInstance().UIControlManager.GetControl("CaveCtrl") as CaveCtrl;
		if (this.GameMode_easy.isChecked)
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			caveCtrl.SetHardType(HardType.easy);
			caveCtrl.Challengetype = 1;
			UnityEngine.Debug.Log("type  hahaha::::" + caveCtrl.GetHardType());
			return HardType.easy;
		}
		if (this.GameMode_normal.isChecked)
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			caveCtrl.SetHardType(HardType.General);
			caveCtrl.Challengetype = 2;
			UnityEngine.Debug.Log("type  hahaha::::" + caveCtrl.GetHardType());
			return HardType.General;
		}
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		caveCtrl.SetHardType(HardType.Difficulty);
		caveCtrl.Challengetype = 3;
		UnityEngine.Debug.Log("type  hahaha::::" + caveCtrl.GetHardType());
		return HardType.Difficulty;
	}

	protected override void begin()
	{
		base.begin();
		// Starts from an empty list on every begin, so a reopened window does not keep old ids.
		this.common_saveteam_list = new List<int>();
		switch (this.battleType)
		{
		case BattleType.Myhunt:
		case BattleType.Frihunt:
		case BattleType.Darkhunt:
		case BattleType.Bijou:
		case BattleType.Activity:
			if (GameManager.GetInstance().GameSettingManager.GetPlantTeamId() != null)
			{
				UnityEngine.Debug.LogError("-----------------------------GameManager.GetInstance().GameSettingManager.GetPlantTeamId() ::" + GameManager.GetInstance().GameSettingManager.GetPlantTeamId().Count);
				List<int> plantTeamId = GameManager.GetInstance().GameSettingManager.GetPlantTeamId();
				// Walks backward so removals from the saved team do not shift the indices still to
				// visit. The ids are added last to first, so the team ends up in reverse of the
				// saved order.
				for (int i = plantTeamId.Count - 1; i >= 0; i--)
				{
					if (GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(plantTeamId[i]) == null)
					{
						UnityEngine.Debug.LogError("+++++++++++++++++++remove id::" + plantTeamId[i]);
						GameManager.GetInstance().GameSettingManager.RemoveTeamID(plantTeamId[i]);
					}
					else
					{
						UnityEngine.Debug.LogError("add--------------------" + plantTeamId[i]);
						this.common_saveteam_list.Add(plantTeamId[i]);
					}
				}
				// Sums grid units of the surviving members.
				for (int j = 0; j < this.common_saveteam_list.Count; j++)
				{
					OrganismsInfo orgByIDfromWareHouse = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(this.common_saveteam_list[j]);
					this.battlegridNum += orgByIDfromWareHouse.GetOrganismBaseInfo().GridNum;
				}
				// Example: opengridNum 5 and a team with GridNum 1 and 2 gives battlegridNum 3,
				// which differs from count 2, so shengyu = 2 and totalshengyu = 3. If every member
				// uses one unit, totalshengyu equals the member count. opengridNum is used as it
				// stands at this point.
				if (this.battlegridNum != this.common_saveteam_list.Count)
				{
					this.shengyu = this.opengridNum - this.battlegridNum;
					this.totalshengyu = this.shengyu + 1;
				}
				else
				{
					this.totalshengyu = this.battlegridNum;
				}
			}
			// New players (is_new 1) get no preselected team; the null list also keeps
			// CreateNetRequest from saving anything.
			if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)
			{
				this.common_saveteam_list = null;
			}
			if (this.common_saveteam_list == null)
			{
				UnityEngine.Debug.Log("common_saveteam_list is null!!!");
			}
			else
			{
				UnityEngine.Debug.Log("common_saveteam_list is not null!!!");
				foreach (int id in this.common_saveteam_list)
				{
					UnityEngine.Debug.Log("id is   " + id);
				}
			}
			// Bijou swaps the difficulty checkboxes for the star-mode panel and keeps its adjuster
			// for later difficulty reads.
			if (this.battleType == BattleType.Bijou)
			{
				this.commonModel.SetActive(false);
				this.starModel.SetActive(true);
				this.stoneDungeonsGameModeAdjust = this.starModel.GetComponent<StoneDungeonsGameModeAdjust>();
			}
			break;
		case BattleType.World:
		{
			// The saved team is restored only at full capacity (10). Ids are not checked against
			// the warehouse here; InitBattleButton later drops missing ones.
			if (this.opengridNum == 10)
			{
				List<int> worldTeamIds = GameManager.GetInstance().GameSettingManager.GetPlantTeamId();
				if (worldTeamIds != null)
				foreach (int teamId in worldTeamIds)
				{
					this.common_saveteam_list.Add(teamId);
				}
			}
			break;
		}
		case BattleType.DouJiground:
		{
			if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena() != null && GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena().Count != 0)
			{
				List<int> organismIdsInArena = GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena();
				foreach (int arenaId in organismIdsInArena)
				{
					this.common_saveteam_list.Add(arenaId);
				}
			}
			break;
		}
		// Territory always starts with an empty team.
		case BattleType.LingDi:
			break;
		case BattleType.SpanServerSignUp:
		case BattleType.SpanServerPreliminary:
		{
			List<int> organismIdsInServerBattle = GameManager.GetInstance().WareHouseManager.GetOrganismIdsInServerBattle();
			foreach (int serverId in organismIdsInServerBattle)
			{
				this.common_saveteam_list.Add(serverId);
			}
			break;
		}
		}
		// Runs after the team list is built, because the slot painting reads it.
		this.InitWindowPlantChoose();
	}

	private void OpendownInfo(List<MonsterInfo> monsterInfos)
	{
		DownInformation downInformation = GameManager.GetInstance().NGUIManager.OpenWindow<DownInformation>("downInformation");
		// Opening this also updates CaveCtrl, through GetCurrentHardType.
		downInformation.InitMonsters(monsterInfos, this.GetCurrentHardType());
	}

	private void OpenStoreFuBendownInfo(List<MonsterBaseInfo> StoreFuBenmonsterinfo)
	{
		DownInformation downInformation = GameManager.GetInstance().NGUIManager.OpenWindow<DownInformation>("downInformation");
		downInformation.InitStoreFuBenMonsters(StoreFuBenmonsterinfo, this.stoneDungeonsGameModeAdjust.GetStoreFuBenHardType());
	}

	private void OpenShowVIPInfo()
	{
		GameManager.GetInstance().NGUIManager.OpenWindow<PVZ_VIPPrivileges>("PVZ_VIPPrivileges");
	}

	/// <summary>
	/// Dispatches on the clicked object's name after the base window handling.
	/// </summary>
	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		switch (gameObjName)
		{
		case "ButtonShow":
			if (this.StoreFuBenmonsterinfo == null)
			{
				this.StoreFuBenmonsterinfo = new List<MonsterBaseInfo>();
			}
			else
			{
				this.StoreFuBenmonsterinfo.Clear();
			}
			// Chooses the path from the BattleManager's current type, not from this window's
			// battleType.
			if (GameManager.GetInstance().BattleManager.GetCurrentBattleType() == BattleType.Bijou)
			{
				// Easy maps to the one-star list, General to two-star and Difficulty to
				// three-star; each id is resolved to its base info before the info window opens.
				switch (this.stoneDungeonsGameModeAdjust.GetStoreFuBenHardType())
				{
				case HardType.easy:
					for (int i = 0; i < this.storefubeninfo.OneStarMonsters.Count; i++)
					{
						MonsterBaseInfo monsterInfo = GameManager.GetInstance().MonsterManager.GetMonsterInfoById(this.storefubeninfo.OneStarMonsters[i]);
						this.StoreFuBenmonsterinfo.Add(monsterInfo);
					}
					break;
				case HardType.General:
					for (int i = 0; i < this.storefubeninfo.TwoStarMonsters.Count; i++)
					{
						MonsterBaseInfo monsterInfo = GameManager.GetInstance().MonsterManager.GetMonsterInfoById(this.storefubeninfo.TwoStarMonsters[i]);
						this.StoreFuBenmonsterinfo.Add(monsterInfo);
					}
					break;
				case HardType.Difficulty:
					for (int i = 0; i < this.storefubeninfo.ThreeStarMonsters.Count; i++)
					{
						MonsterBaseInfo monsterInfo = GameManager.GetInstance().MonsterManager.GetMonsterInfoById(this.storefubeninfo.ThreeStarMonsters[i]);
						this.StoreFuBenmonsterinfo.Add(monsterInfo);
					}
					break;
				}
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				this.OpenStoreFuBendownInfo(this.StoreFuBenmonsterinfo);
				this.HideWindow(true);
				return;
			}
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			this.OpendownInfo(this.monsterInfos);
			this.HideWindow(true);
			break;
		case "ButtonVIP":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			this.OpenShowVIPInfo();
			this.HideWindow(true);
			break;
		case "ButtonBegin":
		{
			BattleType currentBattleType = GameManager.GetInstance().BattleManager.GetCurrentBattleType();
			UnityEngine.Debug.LogError(currentBattleType + " hunt_count:::" + GameManager.GetInstance().PlayerManager.playerInfo.hunt_count);
			// Clamps a negative hunt count to 0 before the check below.
			if (GameManager.GetInstance().PlayerManager.playerInfo.hunt_count <= 0)
			{
				GameManager.GetInstance().PlayerManager.playerInfo.hunt_count = 0;
			}
			// Hunt battles with no attempts left open the challenge-book window instead of
			// starting.
			if (GameManager.GetInstance().PlayerManager.playerInfo.hunt_count <= 0 && (currentBattleType == BattleType.Myhunt || currentBattleType == BattleType.Frihunt || currentBattleType == BattleType.Darkhunt))
			{
				UnityEngine.Debug.LogError("hunt_count:::" + GameManager.GetInstance().PlayerManager.playerInfo.hunt_count);
				TitleWindowControl titleWindowControl = GameManager.GetInstance().UIControlManager.GetControl("TitleWindowControl") as TitleWindowControl;
				titleWindowControl.ChallengeBookWindow();
				this.HideWindow(true);
				return;
			}
			// The gold-deduction callback fires before the request is built, and only for hunt
			// types.
			if (currentBattleType == BattleType.Myhunt || currentBattleType == BattleType.Frihunt || currentBattleType == BattleType.Darkhunt)
			{
				ChoosePlantCtrl choosePlantCtrl = GameManager.GetInstance().UIControlManager.GetControl("ChoosePlantCtrl") as ChoosePlantCtrl;
				if (choosePlantCtrl.OnBattleStartReduceGold != null)
				{
					choosePlantCtrl.OnBattleStartReduceGold();
				}
			}
			this.RequestStartBattle();
			break;
		}
		case "Buttonclose":
		{
			// Cancel listeners get null; IsformServerBattle is reset so the next opening does not
			// act as a server battle.
			if (GameManager.GetInstance().BattleManager.OnCancelChoosePlantlEvent != null)
			{
				GameManager.GetInstance().BattleManager.OnCancelChoosePlantlEvent(null);
			}
			if (this.OnPlantChooseWindowCloseEvent != null)
			{
				this.OnPlantChooseWindowCloseEvent();
			}
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			ChoosePlantCtrl choosePlantCtrl = GameManager.GetInstance().UIControlManager.GetControl("ChoosePlantCtrl") as ChoosePlantCtrl;
			choosePlantCtrl.IsformServerBattle = false;
			this.HideWindow(true);
			break;
		}
		case "ButtonAdd":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			// Mode 0 here and mode 1 under ButtonReduce change the Bijou difficulty, and ChangeUI
			// redraws it.
			this.stoneDungeonsGameModeAdjust.ChangeGameMode(0);
			this.stoneDungeonsGameModeAdjust.ChangeUI();
			break;
		case "ButtonReduce":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			this.stoneDungeonsGameModeAdjust.ChangeGameMode(1);
			this.stoneDungeonsGameModeAdjust.ChangeUI();
			break;
		case "Button_bloodPool":
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			ChoosePlantCtrl choosePlantCtrl = GameManager.GetInstance().UIControlManager.GetControl("ChoosePlantCtrl") as ChoosePlantCtrl;
			choosePlantCtrl.OpenBloodPoolWindow();
			break;
		}
		// All three checkboxes only call GetCurrentHardType, for its side effect of updating
		// CaveCtrl.
		case "Checkbox_easy":
			this.GetCurrentHardType();
			break;
		case "Checkbox_hard":
			this.GetCurrentHardType();
			break;
		case "Checkbox_normal":
			this.GetCurrentHardType();
			break;
		}
	}

	/// <summary>
	/// Joins the team ids, stores them in hash, fires the OK callback, may save the team, then
	/// either requests the battle report or hides the window.
	/// </summary>
	private void CreateNetRequest()
	{
		if (this.common_saveteam_list == null || this.common_saveteam_list.Count == 0)
		{
			return;
		}
		// text starts null, so ids 12 and 7 build "12,7," and TrimEnd leaves "12,7".
		string text = null;
		foreach (int id in this.common_saveteam_list)
		{
			text = text + id + ",";
		}
		text = text.TrimEnd(new char[]
		{
			','
		});
		if (this.hash == null)
		{
			this.hash = new Hashtable();
		}
		// World and Bijou send the ids under "oids", and "type" also gets the id string here. For
		// Bijou with a url, "type" is replaced further down by the difficulty.
		if (this.battleType == BattleType.World || this.battleType == BattleType.Bijou)
		{
			if (this.hash.Contains("oids"))
			{
				this.hash["oids"] = text;
			}
			else
			{
				this.hash.Add("oids", text);
			}
			if (this.hash.Contains("type"))
			{
				this.hash["type"] = text;
			}
			else
			{
				this.hash.Add("type", text);
			}
			if (this.OnPlantChooseWindowOkEvent != null)
			{
				this.OnPlantChooseWindowOkEvent(text);
			}
		}
		else
		{
			// All other types send the ids under "organism_ids".
			if (this.hash.Contains("organism_ids"))
			{
				this.hash["organism_ids"] = text;
			}
			else
			{
				this.hash.Add("organism_ids", text);
			}
			if (this.OnPlantChooseWindowOkEvent != null)
			{
				this.OnPlantChooseWindowOkEvent(text);
			}
		}
		// Saves the team for later openings, but only for these types and only once the player is
		// no longer new.
		switch (this.battleType)
		{
		case BattleType.Myhunt:
		case BattleType.Frihunt:
		case BattleType.Darkhunt:
		case BattleType.Bijou:
		case BattleType.World:
		case BattleType.Activity:
			if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 0)
			{
				UnityEngine.Debug.LogError("save the plant team.................");
				GameManager.GetInstance().GameSettingManager.SavePlantTeamID(text);
			}
			break;
		}
		if (!string.IsNullOrEmpty(this.url))
		{
			// Hunt types send the checkbox difficulty as an int; this call also updates CaveCtrl.
			if (this.battleType == BattleType.Myhunt || this.battleType == BattleType.Darkhunt || this.battleType == BattleType.Frihunt)
			{
				if (this.hash.Contains("type"))
				{
					this.hash["type"] = (int)this.GetCurrentHardType();
				}
				else
				{
					this.hash.Add("type", (int)this.GetCurrentHardType());
				}
			}
			if (this.battleType == BattleType.Bijou)
			{
				if (this.hash.Contains("type"))
				{
					this.hash["type"] = (int)this.stoneDungeonsGameModeAdjust.GetStoreFuBenHardType();
				}
				else
				{
					this.hash.Add("type", (int)this.stoneDungeonsGameModeAdjust.GetStoreFuBenHardType());
				}
			}
			// Without a url nothing is sent, so callers that set no url rely on
			// OnPlantChooseWindowOkEvent to receive the ids.
			GameManager.GetInstance().BattleManager.RequestBattleReport(this.url, this.hash);
		}
		else
		{
			this.HideWindow(true);
		}
	}

	private void RequestStartBattle()
	{
		// With an empty team the banner is shown and the switch below still runs, but
		// CreateNetRequest then returns at its own empty check.
		if (this.common_saveteam_list == null || this.common_saveteam_list.Count == 0)
		{
			GameManager.GetInstance().AudioManager.AddSound("button_low");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@ChoosePlant_NoBattlePlant"));
		}
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		// SpanServerPreliminary is not listed, so for it only the sound plays.
		switch (this.battleType)
		{
		case BattleType.Myhunt:
		case BattleType.Frihunt:
		case BattleType.Darkhunt:
		case BattleType.Bijou:
		case BattleType.World:
		case BattleType.Activity:
		case BattleType.DouJiground:
		case BattleType.LingDi:
		case BattleType.SpanServerSignUp:
			this.CreateNetRequest();
			break;
		}
	}

	private void InitWindowPlantChoose()
	{
		// Order matters: InitUIText sets opengridNum, and the owned-plant buttons must exist
		// before InitBattlePlant masks them.
		this.InitUIText();
		this.InitMyPlantButton();
		this.InitBattlePlant(this.common_saveteam_list);
	}

	/// <summary>
	/// Recounts grid units and paints the first totalshengyu slots as usable.
	/// </summary>
	public void InitBattleButton()
	{
		this.battlegridNum = 0;
		this.copybattlegridNum = 0;
		if (this.common_saveteam_list.Count == 0)
		{
			return;
		}
		for (int i = 0; i < this.common_saveteam_list.Count; i++)
		{
			OrganismsInfo orgByIDfromWareHouse = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(this.common_saveteam_list[i]);
			if (orgByIDfromWareHouse == null)
			{
				UnityEngine.Debug.LogError("not exist org ===================" + this.common_saveteam_list[i]);
				// RemoveAt(i--) drops warehouse-missing ids while keeping the loop on the next
				// element.
				this.common_saveteam_list.RemoveAt(i--);
				continue;
			}
			this.battlegridNum += orgByIDfromWareHouse.GetOrganismBaseInfo().GridNum;
		}
		this.copybattlegridNum = this.battlegridNum;
		// When no usable slots were computed, the counter shows 0 against opengridNum.
		if (this.totalshengyu == 0)
		{
			this.battleplantNum.text = "0/" + this.opengridNum;
		}
		int slot = 1;
		int buttonIndex = 0;
		while (slot <= this.totalshengyu)
		{
			if (slot <= this.totalshengyu)
			{
				UnityEngine.Debug.LogError("j::::" + slot);
				this.battleButtonList[slot - 1].GetComponent<PVZ_buttonBattlePlant>().BG_Obj.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/ico_canGobattle") as Texture);
			}
			if (this.battleType != BattleType.LingDi)
			{
				// At the slot equal to open_cave_grid, the button with index equal to that slot
				// becomes openable with its cost. Example: open_cave_grid 3 and level at least 5
				// marks button 3 with 1000 gold and level 5.
				if (slot == GameManager.GetInstance().PlayerManager.playerInfo.open_cave_grid)
				{
					int open_cave_grid = GameManager.GetInstance().PlayerManager.playerInfo.open_cave_grid;
					if (open_cave_grid < this.openlevel.Length && GameManager.GetInstance().PlayerManager.playerInfo.level >= this.openlevel[open_cave_grid] && buttonIndex + 1 < this.battleButtonList.Length)
					{
						PVZ_buttonBattlePlant component = this.battleButtonList[buttonIndex + 1].GetComponent<PVZ_buttonBattlePlant>();
						component.BG_Obj.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/ico_canOpen") as Texture);
						component.opengold = this.opengold[open_cave_grid];
						component.openlevel = this.openlevel[open_cave_grid];
						UnityEngine.Debug.Log("battlePlant.opengold  " + component.opengold);
						UnityEngine.Debug.Log("battlePlant.openlevel  " + component.openlevel);
					}
				}
			}
			slot++;
			buttonIndex++;
		}
	}

	/// <summary>
	/// Paints team members into slots, masks them in the owned-plant grid, then marks free,
	/// openable and locked slots. A null list leaves every slot untouched.
	/// </summary>
	public void InitBattlePlant(List<int> savetema_list)
	{
		UnityEngine.Debug.LogError("battleType===================" + this.battleType.ToString());
		if (savetema_list == null)
		{
			return;
		}
		this.InitBattleButton();
		// InitBattleButton has already removed missing ids; the sum is restarted here and rebuilt
		// while filling slots.
		this.battlegridNum = 0;
		if (savetema_list.Count != 0)
		{
			for (int i = 0; i < savetema_list.Count; i++)
			{
				OrganismsInfo orgByIDfromWareHouse = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(savetema_list[i]);
				int pid = orgByIDfromWareHouse.Pid;
				this.battleButtonList[i].GetComponent<PVZ_buttonBattlePlant>().orgInfo = orgByIDfromWareHouse;
				this.battleButtonList[i].GetComponent<PVZ_buttonBattlePlant>().orgid = orgByIDfromWareHouse.Id;
				this.battleButtonList[i].GetComponent<PVZ_buttonBattlePlant>().Pid = pid;
				this.battleButtonList[i].GetComponent<PVZ_buttonBattlePlant>().BG_Obj.mainTexture = (Texture)GameManager.GetInstance().OrganismManager.GetOrginsmIcon(pid);
				this.battlegridNum += orgByIDfromWareHouse.GetOrganismBaseInfo().GridNum;
				int j = 0;
				// Greys out every owned-plant button whose id is in the team; it reruns for each
				// member with the same result.
				while (j < this.myplantbuttons.Count)
				{
					if (savetema_list.Contains(this.myplantbuttons[j].GetComponent<PVZ_buttonMyPlant>().orgID))
					{
						this.myplantbuttons[j].GetComponent<PVZ_buttonMyPlant>().mask.SetActive(true);
					}
					else
					{
						this.myplantbuttons[j].GetComponent<PVZ_buttonMyPlant>().mask.SetActive(false);
					}
					j++;
				}
			}
			// Uses opengridNum as it was before the overwrite below to paint the free slots after
			// the members.
			for (int k = 0; k < this.opengridNum - this.battlegridNum; k++)
			{
				this.battleButtonList[savetema_list.Count + k].GetComponent<PVZ_buttonBattlePlant>().BG_Obj.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/ico_canGobattle") as Texture);
			}
		}
		if (this.battleType != BattleType.LingDi)
		{
			this.opengridNum = GameManager.GetInstance().PlayerManager.playerInfo.open_cave_grid;
			this.battleplantNum.text = this.battlegridNum + "/" + this.opengridNum;
		}
		// When every member takes one unit, the slot at index open_cave_grid becomes openable if
		// level allows and capacity is not 10. Example: open_cave_grid 4 and level 12 give 9000
		// gold at level 10.
		if (savetema_list.Count == this.battlegridNum && savetema_list.Count != 0 && this.battlegridNum != 0)
		{
			if (this.battleType != BattleType.LingDi)
			{
				int open_cave_grid = GameManager.GetInstance().PlayerManager.playerInfo.open_cave_grid;
				if (open_cave_grid != 10 && GameManager.GetInstance().PlayerManager.playerInfo.level >= this.openlevel[open_cave_grid] && open_cave_grid < this.battleButtonList.Length)
				{
					PVZ_buttonBattlePlant component = this.battleButtonList[open_cave_grid].GetComponent<PVZ_buttonBattlePlant>();
					component.BG_Obj.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/ico_canOpen") as Texture);
					component.opengold = this.opengold[open_cave_grid];
					component.openlevel = this.openlevel[open_cave_grid];
				}
			}
		}
		else
		{
			// Reached when some plant uses more than one unit, or when the team is empty. Example:
			// opengridNum 5 with units 1 and 2 gives battlegridNum 3, free slots 2 and 3, and
			// locks from index 4.
			if (savetema_list.Count < this.battlegridNum)
			{
				for (int l = savetema_list.Count; l < savetema_list.Count + this.opengridNum - this.battlegridNum; l++)
				{
					this.battleButtonList[l].GetComponent<PVZ_buttonBattlePlant>().BG_Obj.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/ico_canGobattle") as Texture);
				}
			}
			for (int m = savetema_list.Count + this.opengridNum - this.battlegridNum; m < this.battleButtonList.Length; m++)
			{
				this.battleButtonList[m].GetComponent<PVZ_buttonBattlePlant>().BG_Obj.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/ico_plantLock") as Texture);
			}
		}
		// Empty team: the first opengridNum slots are free. Example: open_cave_grid 2 frees 0 and
		// 1 and makes index 2 openable for 100 gold at level 1.
		if (savetema_list.Count == 0)
		{
			for (int n = 0; n < this.opengridNum; n++)
			{
				this.battleButtonList[n].GetComponent<PVZ_buttonBattlePlant>().BG_Obj.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/ico_canGobattle") as Texture);
			}
			int open_cave_grid2 = GameManager.GetInstance().PlayerManager.playerInfo.open_cave_grid;
			if (open_cave_grid2 != 10 && GameManager.GetInstance().PlayerManager.playerInfo.level >= this.openlevel[open_cave_grid2] && open_cave_grid2 < this.battleButtonList.Length)
			{
				PVZ_buttonBattlePlant component2 = this.battleButtonList[open_cave_grid2].GetComponent<PVZ_buttonBattlePlant>();
				component2.BG_Obj.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/ico_canOpen") as Texture);
				component2.opengold = this.opengold[open_cave_grid2];
				component2.openlevel = this.openlevel[open_cave_grid2];
			}
		}
	}

	/// <summary>
	/// Takes the challenge count from a sibling window for World (the boss count while Boss is
	/// active) and Bijou, or from hunt_count otherwise.
	/// </summary>
	private void InitUIText()
	{
		if (this.battleType == BattleType.World)
		{
			PVZ_window_dungeonsBattle component = base.gameObject.transform.parent.FindChild("PVZ_window_dungeonsBattle").GetComponent<PVZ_window_dungeonsBattle>();
			if (!component.Boss.activeInHierarchy)
			{
				this.challengeNum.text = component.challengecount.ToString();
			}
			else
			{
				this.challengeNum.text = component.BOSSCount.ToString();
			}
			this.ButtonShow.transform.parent.gameObject.SetActive(false);
		}
		else if (this.battleType == BattleType.Bijou)
		{
			this.challengeNum.text = base.gameObject.transform.parent.FindChild("StoreFuBenCaveWindow").GetComponent<StoreFuBenCaveWindow>().Count.ToString();
		}
		else
		{
			this.challengeNum.text = GameManager.GetInstance().PlayerManager.playerInfo.hunt_count.ToString();
		}
		this.chooseplantText.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@plantchoose001");
		this.battlenumText.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@plantchoose003");
		this.challengeNumText.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@plantchoose004");
		this.ButtonVIP.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@plantchoose005");
		this.ButtonShow.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@plantchoose006");
		this.box_easy.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@plantchoose007");
		this.box_normal.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@plantchoose008");
		this.box_hard.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@plantchoose009");
		if (this.battleType != BattleType.LingDi)
		{
			this.opengridNum = GameManager.GetInstance().PlayerManager.playerInfo.open_cave_grid;
		}
		// Adds to battlegridNum as it already stands, then shows used against open units.
		if (this.plantPid_list != null && this.plantPid_list.Count > 0)
		{
			foreach (int pid in this.plantPid_list)
			{
				this.battlegridNum += GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(pid).GridNum;
			}
			if (this.battleType != BattleType.LingDi)
			{
				this.battleplantNum.text = this.battlegridNum + "/" + this.opengridNum;
			}
		}
		else
		{
			this.battlegridNum = 0;
			if (this.battleType != BattleType.LingDi)
			{
				this.battleplantNum.text = this.battlegridNum + "/" + this.opengridNum;
			}
		}
		// These team-only modes hide the difficulty and VIP/info rows and relabel the start button
		// to save the team; LingDi also shows cost and remaining times from par1 and par2.
		if (this.battleType == BattleType.LingDi || this.battleType == BattleType.DouJiground || this.battleType == BattleType.SpanServerSignUp)
		{
			this.HardTypeRoot.SetActive(false);
			this.VIPAndDownInfoRoot.SetActive(false);
			if (this.battleType == BattleType.LingDi)
			{
				this.battlenumText.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ChoosePlant_battleCost");
				this.challengeNumText.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ChoosePlant_battleTimes");
				this.battleplantNum.text = this.par1.ToString();
				this.challengeNum.text = this.par2.ToString();
			}
			this.ButtonBegin.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ChoosePlant_SaveTroops");
		}
	}

	public BattleType GetCurrentBattleType()
	{
		return this.battleType;
	}

	/// <summary>
	/// Creates one button per owned plant, ten per row under Root1 to Root5, and marks each plant's
	/// territory, arena, server-battle and garden membership with small icons.
	/// </summary>
	private void InitMyPlantButton()
	{
		this.MyPlantList = GameManager.GetInstance().WareHouseManager.getAllOrgfromWareHouse(false);
		int fullRows = this.MyPlantList.Count / 10;
		int remainder = this.MyPlantList.Count % 10;
		for (int i = 0; i < this.MyPlantList.Count; i++)
		{
			GameObject plantButton = null;
			GameObject perch = null;
			if (i < 10)
			{
				plantButton = NGUITools.AddChild(this.Root1, this.PlantPrefab);
			}
			else if (i >= 10 && i < 20)
			{
				plantButton = NGUITools.AddChild(this.Root2, this.PlantPrefab);
			}
			else if (i >= 20 && i < 30)
			{
				plantButton = NGUITools.AddChild(this.Root3, this.PlantPrefab);
			}
			else if (i >= 30 && i < 40)
			{
				plantButton = NGUITools.AddChild(this.Root4, this.PlantPrefab);
			}
			else if (i >= 40 && i < 50)
			{
				plantButton = NGUITools.AddChild(this.Root5, this.PlantPrefab);
			}
			plantButton.name = i.ToString();
			bool isInTerritory = GameManager.GetInstance().WareHouseManager.CheckOranismIsInTerritory(this.MyPlantList[i].Id);
			plantButton.GetComponent<PVZ_buttonMyPlant>().IsinLingDi = isInTerritory;
			bool isInServerBattle = GameManager.GetInstance().WareHouseManager.CheckOranismIsInCrossServerBattle(this.MyPlantList[i].Id);
			bool isInGarden = GameManager.GetInstance().WareHouseManager.CheckOranismIsInGarden(this.MyPlantList[i].Id);
			plantButton.GetComponent<PVZ_buttonMyPlant>().IsInGarden = isInGarden;
			bool isInArena = GameManager.GetInstance().WareHouseManager.CheckOranismIsInArena(this.MyPlantList[i].Id);
			PVZ_buttonMyPlant component = plantButton.GetComponent<PVZ_buttonMyPlant>();
			component.setFatherWindow(this);
			// Flag-to-icon pairs are: territory to icon type 2 in slot 0, arena to type 1 in slot
			// 1, server battle to type 3 in slot 2, and garden to type 0 in slot 3.
			if (isInTerritory)
			{
				component.InitMyPlantButton(0, this.CreatePlantIco_ico(2, plantButton));
			}
			if (isInArena)
			{
				component.InitMyPlantButton(1, this.CreatePlantIco_ico(1, plantButton));
			}
			if (isInServerBattle)
			{
				component.InitMyPlantButton(2, this.CreatePlantIco_ico(3, plantButton));
			}
			if (isInGarden)
			{
				component.InitMyPlantButton(3, this.CreatePlantIco_ico(0, plantButton));
			}
			PVZ_buttonMyPlant component2 = plantButton.GetComponent<PVZ_buttonMyPlant>();
			component2.setFatherWindow(this);
			component2.Orginfo = this.MyPlantList[i];
			this.myplantbuttons.Add(plantButton);
			// After the last plant, pads the partial row. Example: 23 plants give fullRows 2 and
			// remainder 3, so Root3 gets 7 placeholders.
			if (i == this.MyPlantList.Count - 1)
			{
				switch (fullRows)
				{
				case 0:
					this.Prech(remainder, ref i, ref perch, this.Root1);
					break;
				case 1:
					this.Prech(remainder, ref i, ref perch, this.Root2);
					break;
				case 2:
					this.Prech(remainder, ref i, ref perch, this.Root3);
					break;
				case 3:
					this.Prech(remainder, ref i, ref perch, this.Root4);
					break;
				case 4:
					this.Prech(remainder, ref i, ref perch, this.Root5);
					break;
				}
			}
		}
		// Asks the table to lay out the new children.
		this.MyPlantRoot.GetComponent<UITable>().repositionNow = true;
	}

	/// <summary>
	/// Fills the rest of a row from position count+1 to 10 with invisible placeholders. A count of
	/// 0 means the row is full, so nothing is added. i is advanced by reference, which only affects
	/// the name suffix because the caller's loop is ending.
	/// </summary>
	private void Prech(int count, ref int i, ref GameObject prech, GameObject root)
	{
		if (count == 0)
		{
			return;
		}
		for (int slot = count + 1; slot <= 10; slot++)
		{
			i++;
			prech = NGUITools.AddChild(root, this.PerchPrefab);
			// Disables the button script and every visible sprite and label, so the placeholder
			// only takes up space.
			prech.GetComponent<PVZ_buttonMyPlant>().enabled = false;
			prech.name = "MyPlantButtonprech" + i;
			prech.transform.FindChild("Background").gameObject.GetComponentInChildren<UISlicedSprite>().enabled = false;
			prech.transform.FindChild("HPProgress Bar").FindChild("Background").gameObject.GetComponentInChildren<UISlicedSprite>().enabled = false;
			prech.transform.FindChild("HPProgress Bar").FindChild("Foreground").gameObject.GetComponentInChildren<UIFilledSprite>().enabled = false;
			prech.transform.FindChild("Label").gameObject.GetComponentInChildren<UILabel>().enabled = false;
		}
	}

	/// <summary>
	/// Creates an "Ico_InIco" object under root at unit scale, and places it and picks its sprite
	/// by type: 0 bottom right, 1 bottom left, 2 top left, 3 top right. Any other type keeps the
	/// default position and sprite.
	/// </summary>
	public GameObject CreatePlantIco_ico(int ico_type, GameObject root)
	{
		GameObject gameObject = GameManager.GetInstance().NGUIManager.OpenWindow("Ico_InIco");
		gameObject.transform.parent = root.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		switch (ico_type)
		{
		case 0:
			gameObject.transform.localPosition = new Vector3(27f, -15f, -32f);
			gameObject.transform.FindChild("tex").GetComponent<UISprite>().spriteName = "photosis_ico";
			break;
		case 1:
			gameObject.transform.localPosition = new Vector3(-21f, -15f, -32f);
			gameObject.transform.FindChild("tex").GetComponent<UISprite>().spriteName = "arena_ico";
			break;
		case 2:
			gameObject.transform.localPosition = new Vector3(-26f, 53f, -32f);
			gameObject.transform.FindChild("tex").GetComponent<UISprite>().spriteName = "territory_ico";
			break;
		case 3:
			gameObject.transform.localPosition = new Vector3(22f, 55f, -32f);
			gameObject.transform.FindChild("tex").GetComponent<UISprite>().spriteName = "serverBattle_ico";
			break;
		}
		return gameObject;
	}
}
