/*
 * Main talent screen for one plant. InitNeedData selects a plant, records its position in
 * TalentWindowControl.orgList, and redraws power, name, talent properties and the soul ball; the
 * previous and next buttons step through that list. Upgrade and reset requests report back through
 * OnLoadingSuccessEvent, which uses currentBtnType to choose an animated upgrade coroutine or a
 * delayed reset coroutine. Both coroutines apply the server data to the current plant and to its
 * warehouse copy, then redraw. A full-screen collider is enabled during these sequences to block
 * input and is disabled at their end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TalentWindow : NGUI_windowBase
{
	public ArtBigNumController attackNum;
	public UILabel nameLvLabel;
	public PlantTalentProperties pTp;
	public GameObject background;
	public GameObject root;
	public NGUI_buttonBase buttonHelp;
	[HideInInspector]
	public TalentWindowControl talentWinControl;
	[HideInInspector]
	public MainWindowControl mainWinControl;
	[HideInInspector]
	public BoxCollider fullScreenCollider;
	/// <summary>
	/// Level of the soul ball effect now shown, which lets ShowSoulBall skip recreating it when the
	/// level is unchanged.
	/// </summary>
	private int currentSoulBallLv;
	private GameObject soulBall;

	[HideInInspector]
	public int curPantPosIndex = -1;
	/// <summary>
	/// Set by whoever starts a request, so the shared success callback knows which reply it is
	/// handling.
	/// </summary>
	public TalentWinBtnType currentBtnType;
	private TalentResetWindow talentResetWin;

	protected override void begin()
	{
		base.begin();
		this.talentWinControl = (GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl);
		this.mainWinControl = (GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl);
		// The window's own BoxCollider, which starts disabled.
		this.fullScreenCollider = base.GetComponent<BoxCollider>();
		this.EnableFullScreenCollider(false);
	}

	/// <summary>
	/// Ignores null. Matching is by Id, so after the list changes the index follows the plant
	/// rather than its old position.
	/// </summary>
	public void InitNeedData(OrganismsInfo org)
	{
		if (org == null) {
			return;
		}
		if (this.talentWinControl == null) {
			this.talentWinControl = (GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl);
		}
		// If no entry matches, curPantPosIndex and currentPlant keep their previous values, but
		// the UI is still drawn for org.
		for (int i = 0; i < this.talentWinControl.orgList.Count; i++) {
			if (this.talentWinControl.orgList != null && this.talentWinControl.orgList[i].Id == org.Id) {
				this.curPantPosIndex = i;
				this.talentWinControl.currentPlant = this.talentWinControl.orgList[i];
			}
		}
		this.ShowUI(org);
	}

	/// <summary>
	/// Steps one position, clamping to the list bounds with a warning sound and banner. For
	/// example, at index 0, going back gives -1, which clamps to 0; that equals the old index, so
	/// the method returns without redrawing.
	/// </summary>
	private void MoveNextOrPrePos(bool isNext)
	{
		if (this.curPantPosIndex != -1) {
			int num = this.curPantPosIndex;
			if (isNext) {
				this.curPantPosIndex++;
			} else {
				this.curPantPosIndex--;
			}
			if (this.curPantPosIndex < 0) {
				GameManager.GetInstance().AudioManager.AddSound("button_low");
				this.curPantPosIndex = 0;

				GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius31"), 1.5f);
			}
			if (this.curPantPosIndex > this.talentWinControl.orgList.Count - 1) {
				GameManager.GetInstance().AudioManager.AddSound("button_low");
				this.curPantPosIndex = this.talentWinControl.orgList.Count - 1;

				GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius32"), 1.5f);
			}
			if (this.curPantPosIndex == num) {
				return;
			}
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			this.talentWinControl.currentPlant = this.talentWinControl.orgList[this.curPantPosIndex];
			this.InitNeedData(this.talentWinControl.orgList[this.curPantPosIndex]);
		}
	}

	/// <summary>
	/// For an upgrade, the first eight characters of the talent id pick which talent root hosts the
	/// effect; for example, "talent_4..." uses HuanYinRoot. An unmatched prefix leaves the parent
	/// null, and the animation coroutine then exits early.
	/// </summary>
	public void OnLoadingSuccessEvent(object obj)
	{
		switch (this.currentBtnType) {
		case TalentWinBtnType.UpGradeTalent:
		{
			UpGradeTalentNetData request = obj as UpGradeTalentNetData;
			Transform effectParent = null;
			string text = this.pTp.talentInfo.TalentId.Substring(0, 8);
			// Spent stones are removed locally right away, and a LOADINGBOX_LoadFinish message
			// carrying "tool Changed" is dispatched before the animation plays.
			GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(this.pTp.talentInfo.NeedStoneId, this.pTp.talentInfo.NeedStoneAmount);
			NGUIMessage nGUIMessage = new NGUIMessage();
			nGUIMessage.windowMessageType = message_type.LOADINGBOX_LoadFinish;
			nGUIMessage.ExtralMessage = "tool Changed";
			GameManager.GetInstance().WindowEventManager.DispatchMessage(nGUIMessage);
			if (text == "talent_1") {
				effectParent = this.pTp.mengGongRoot;
			}
			if (text == "talent_2") {
				effectParent = this.pTp.qiangZhongRoot;
			}
			if (text == "talent_3") {
				effectParent = this.pTp.JiZhongRoot;
			}
			if (text == "talent_4") {
				effectParent = this.pTp.HuanYinRoot;
			}
			if (text == "talent_5") {
				effectParent = this.pTp.JiFengRoot;
			}
			if (text == "talent_6") {
				effectParent = this.pTp.GuangDunRoot;
			}
			if (text == "talent_7") {
				effectParent = this.pTp.PoJiRoot;
			}
			if (text == "talent_8") {
				effectParent = this.pTp.DuWuRoot;
			}
			if (text == "talent_9") {
				effectParent = this.pTp.JingHuaRoot;
			}
			base.StartCoroutine(this.PlayTalentUpgradeAnim(effectParent, request));
			return;
		}
		case TalentWinBtnType.TalentReset:
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius_reset2"));
			// Input stays blocked until ShowResetResult finishes.
			this.EnableFullScreenCollider(true);
			base.StartCoroutine(this.ShowResetResult(obj));
			break;
		default:
			return;
		}
	}

	public void OnLoadingFailEvent(object obj)
	{
		Debug.LogError("后台通信失败");
	}

	/// <summary>
	/// After a 1.5 second pause, applies the server's organism data and zeroes every talent level.
	/// It shares that level list with the warehouse copy, adds the returned gems to the warehouse
	/// and shows them in a reward window.
	/// </summary>
	private IEnumerator ShowResetResult(object obj)
	{
		yield return new WaitForSeconds(1.5f);
		ResetTalentNetData resetTalentNetData = obj as ResetTalentNetData;
		GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(this.talentWinControl.currentPlant.Id).ChangeOrganismInfo(resetTalentNetData.orgs);
		this.talentWinControl.currentPlant.ChangeOrganismInfo(resetTalentNetData.orgs);
		for (int j = 0; j < this.talentWinControl.currentPlant.SoulTalent.talentLevels.Count; j++) {
			this.talentWinControl.currentPlant.SoulTalent.talentLevels[j].level = 0;
		}
		GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(this.talentWinControl.currentPlant.Id).SoulTalent.talentLevels = this.talentWinControl.currentPlant.SoulTalent.talentLevels;
		List<RewardToolInfo> resetRewardTools = resetTalentNetData.tools;
		Debug.LogError("重置后获得的宝石种类数：：：：：" + resetRewardTools.Count);
		foreach (RewardToolInfo rewardtool in resetRewardTools) {
			GameManager.GetInstance().WareHouseManager.AddTool((int)Convert.ChangeType(rewardtool.id, typeof(int)), (int)Convert.ChangeType(rewardtool.amount, typeof(int)));
		}
		this.EnableFullScreenCollider(false);
		// talentResetWin is the dialog opened by the ResetBtn case.
		this.talentResetWin.hideWindow();
		RewardWindow rewardWindow = GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow");
		rewardWindow.InitRewadWindow(resetRewardTools, null, false);
		this.InitNeedData(this.talentWinControl.currentPlant);
		yield break;
	}

	/// <summary>
	/// Exits with only a log if effectParent is null, before input is blocked; otherwise it plays
	/// the effect and destroys it after 1 second.
	/// </summary>
	private IEnumerator PlayTalentUpgradeAnim(Transform effectParent, UpGradeTalentNetData upGradeNetData)
	{
		if (effectParent == null) {
			Debug.LogError("effectParent is null");
			yield break;
		}
		this.EnableFullScreenCollider(true);
		string effectPath = "PVZ/effect/Tianfu_effect/Effect_TianFUShengJi/Effect_TianFUShengJi";
		GameObject effect = GameManager.GetInstance().NGUIManager.CreateEffect(effectPath);
		effect.transform.parent = effectParent;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3(0f, 0f, -1300f);
		UnityEngine.Object.Destroy(effect, 1f);
		yield return new WaitForSeconds(1.2f);
		// The gain is the server's fighting value minus the current Power, both parsed as
		// decimals; for example, 1500 - 1200 floats "+300".
		string fight_add = (decimal.Parse(upGradeNetData.org.fighting) - decimal.Parse(this.talentWinControl.currentPlant.Power)).ToString();
		this.CreateFlyingLabel(fight_add, 0.7f, this.attackNum.transform.parent, new Vector3(0f, -120f, -50f), new Vector3(30f, 30f, 1f));
		yield return new WaitForSeconds(1f);
		// Power is replaced only after the gain has been computed from the old value.
		this.talentWinControl.currentPlant.ChangeOrganismInfo(upGradeNetData.org);
		// The eighth character of the talent id is the one-based talent ball number, so "talent_3"
		// raises talentLevels[2].
		int talentBallIndex = (int)Convert.ChangeType(this.pTp.talentInfo.TalentId.Substring(7, 1), typeof(int));
		Debug.LogError("第" + talentBallIndex + "个天赋球等级++");
		this.talentWinControl.currentPlant.SoulTalent.talentLevels[talentBallIndex - 1].level++;
		GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(this.talentWinControl.currentPlant.Id).ChangeOrganismInfo(upGradeNetData.org);
		// The warehouse copy receives the same SoulTalent object as the current plant.
		GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(this.talentWinControl.currentPlant.Id).SoulTalent = this.talentWinControl.currentPlant.SoulTalent;
		this.InitNeedData(this.talentWinControl.currentPlant);
		// The soul level before the upgrade comes from TalentWindowControl.upgradePrePlantSoulLv.
		// Only a strictly higher level afterwards opens SoulUpgradeWindow, after 0.6 seconds,
		// comparing that level with the next one.
		bool isSoulUpdated = this.IsSoulUpgrade(this.talentWinControl.upgradePrePlantSoulLv, this.talentWinControl.currentPlant.SoulTalent.soul);
		if (!isSoulUpdated) {
			this.EnableFullScreenCollider(false);
			yield break;
		}
		yield return new WaitForSeconds(0.6f);
		SoulUpgradeWindow soulUpdateWin = GameManager.GetInstance().NGUIManager.OpenWindow<SoulUpgradeWindow>("SoulUpdateWindow");
		OrganismsInfo oldOrg = new OrganismsInfo();
		oldOrg = this.talentWinControl.currentPlant;
		oldOrg.SoulTalent.soul = this.talentWinControl.upgradePrePlantSoulLv;
		this.talentWinControl.currentPlant.SoulTalent.soul = this.talentWinControl.upgradePrePlantSoulLv + 1;
		soulUpdateWin.initPanel(this.talentWinControl.upgradePrePlantSoulLv, this.talentWinControl.upgradePrePlantSoulLv + 1);
		this.EnableFullScreenCollider(false);
		yield break;
	}

	/// <summary>
	/// Shows text prefixed with "+" through the hitNumLabel prefab's PVZ_hitTextCtrl, placed under
	/// parent at localPos with its label scaled by fontSize.
	/// </summary>
	public void CreateFlyingLabel(string text, float duration, Transform parent, Vector3 localPos, Vector3 fontSize)
	{
		GameObject gameObject = ResourceManager.LoadResource("PVZ/NGUI/hitNumLabel") as GameObject;
		PVZ_hitTextCtrl component = gameObject.GetComponent<PVZ_hitTextCtrl>();
		component.duration = duration;
		component.ShowNum("+" + text, 1);
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = localPos;
		component.label.transform.localScale = fontSize;
	}

	public void EnableFullScreenCollider(bool enabled)
	{
		this.fullScreenCollider.enabled = enabled;
	}

	/// <summary>
	/// A null org draws nothing.
	/// </summary>
	private void ShowUI(OrganismsInfo org)
	{
		if (org != null) {
			this.pTp.SetAllInfos(org);
			Debug.LogError("Org power:::::::::::::" + org.Power);
			this.attackNum.Unit.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@rankWindow_title_009");
			this.attackNum.ShowBigNumber(org.Power);
			this.nameLvLabel.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
			this.nameLvLabel.text = string.Concat(new object[]
			{
				"Lv.",
				org.Grade,
				" ",
				org.GetOrganismBaseInfo().Name
			});
			this.ShowSoulBall(org.SoulTalent.soul.ToString());
		}
	}

	/// <summary>
	/// Soul level "0" removes the ball. A different level from the one shown destroys the old ball
	/// and loads the effect whose path ends in that level, so level 3 loads Effect_LingHunQiu_3.
	/// The same level keeps the existing ball.
	/// </summary>
	private void ShowSoulBall(string soulLv)
	{
		soulLv = soulLv.Trim();
		Debug.LogError("soulLv::::" + soulLv);
		if (soulLv == "0") {
			UnityEngine.Object.Destroy(this.soulBall);
		} else {
			if (soulLv != this.currentSoulBallLv.ToString()) {
				UnityEngine.Object.Destroy(this.soulBall);
				string effectPath = "PVZ/effect/Tianfu_effect/Effect_LingHunQiu/Effect_LingHunQiu_" + soulLv;
				this.soulBall = GameManager.GetInstance().NGUIManager.CreateEffect(effectPath);
				this.soulBall.transform.parent = this.pTp.transform;
				this.soulBall.transform.localPosition = new Vector3(0f, 155f, -10f);
				this.soulBall.transform.localScale = Vector3.one;
			}
		}
		// Stored after either branch so the next call can compare against it; the string must
		// parse as an integer.
		this.currentSoulBallLv = (int)Convert.ChangeType(soulLv, typeof(int));
	}

	public override void ButtonEventBase(GameObject button)
	{
		base.ButtonEventBase(button);
		// Every button name is forwarded to PlantTalentProperties first, before the cases here
		// run.
		this.pTp.buttonEventBase(button.name);
		switch (button.name) {
		case "ButtonReturn":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			// The window is destroyed rather than kept when returning to the main window.
			this.DestroyWhenClose = true;
			this.hideWindow();
			this.mainWinControl.OpenWindow();
			break;
		case "lastBtn":
			this.MoveNextOrPrePos(false);
			break;
		case "nextBtn":
			this.MoveNextOrPrePos(true);
			break;
		case "ResetBtn":
		{
			List<SoulTalentInfo.TalentLevel> talentLevels = this.talentWinControl.currentPlant.SoulTalent.talentLevels;
			Debug.Log("植物在重置天赋");
			// A reset is refused while the first talent's level is 0.
			if (talentLevels[0].level == 0) {
				GameManager.GetInstance().AudioManager.AddSound("button_low");
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius28"), 1.5f);
				return;
			}
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			this.talentResetWin = GameManager.GetInstance().NGUIManager.OpenWindow<TalentResetWindow>("TalentResetWindow");
			break;
		}
		case "CompundBtn":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			this.talentWinControl.ShowGemCompoundWindow();
			break;
		case "ChangeBtn":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().NGUIManager.OpenWindow<TalentPlantReplaceWindow>("TalentPlantReplaceWindow");
			break;
		case "ButtonHelp":
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GeniusUpgradeHelpTips geniusUpgradeHelpTips = GameManager.GetInstance().NGUIManager.OpenWindow<GeniusUpgradeHelpTips>("GeniusUpgradeHelpTips");
			geniusUpgradeHelpTips.transform.parent = this.buttonHelp.transform.parent;
			break;
		}
		}
	}

	/// <summary>
	/// Logs the id and level of every talent of org.
	/// </summary>
	public void PrintTalents(OrganismsInfo org)
	{
		List<SoulTalentInfo.TalentLevel> talentLevels = org.SoulTalent.talentLevels;
		foreach (SoulTalentInfo.TalentLevel current in talentLevels) {
			Debug.LogError(string.Concat(new object[]
			{
				"talentId::::",
				current.id,
				"talentLevel::::",
				current.level
			}));
		}
	}

	/// <summary>
	/// True only when the new level is strictly above the old one.
	/// </summary>
	private bool IsSoulUpgrade(int oldOrgSoulLv, int newOrgSoullv)
	{
		if (newOrgSoullv > oldOrgSoulLv) {
			return true;
		}
		return false;
	}
}
