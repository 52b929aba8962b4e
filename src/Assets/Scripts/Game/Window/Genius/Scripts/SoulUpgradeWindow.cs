/*
 * Shows a before-and-after comparison of seven soul stats when a plant's soul grade rises, along
 * with the plant's icon, its quality-colored name and the new grade. initPanel is the only entry
 * point. It calls ReadData to fill the paired old/new string fields from SoulTalentManager
 * records, then formats each pair through a language template into one multi-line label. The
 * header reads the selected plant from TalentWindowControl.currentPlant, so that plant must be set
 * before the panel is initialised.
 */
using UnityEngine;

public class SoulUpgradeWindow : NGUI_windowBase
{
	public UILabel mainText;
	public UILabel contentTitleDes;
	public UILabel contentTitleNum;
	public UITexture orgPic;
	/// <summary>
	/// Old-grade stat values, already formatted for display; each one has a matching _new field
	/// that ReadData fills in the same call.
	/// </summary>
	private string hp;
	private string attack;
	private string precision;
	private string miss;
	private string speed;
	private string extradamage;
	private string reducedamage;
	private string hp_new;
	private string attack_new;
	private string precision_new;
	private string miss_new;
	private string speed_new;
	private string extradamage_new;
	private string reducedamage_new;
	private int orgSoulUpgradeLv;

	public void initPanel(int oldSoulGrade, int newSoulGrade)
	{
		// Grade 0 has no soul record to show, so the window shows an error banner and closes
		// instead of building the text.
		if (newSoulGrade == 0) {
			GameManager.GetInstance ().NGUIManager.CreateErrorBanner ("!!!!EROOR!!!!!!!!");
			this.hideWindow ();
			return;
		}
		// This must run before the label is built, because the template arguments below read the
		// fields it fills.
		ReadData (oldSoulGrade, newSoulGrade);
		// The label is cleared and then appended to, so reopening the panel does not stack old
		// text. Each stat adds one line through its trailing newline, and the last stat omits it.
		this.mainText.text = string.Empty;
		UILabel hpLabel = this.mainText;
		// The template takes five arguments; only the first two (old value, then new value) are
		// used here, and the rest are passed empty.
		hpLabel.text += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius41", new string[]
		{
			this.hp,
			this.hp_new,
			string.Empty,
			string.Empty,
			string.Empty
		}) + '\n';
		UILabel attackLabel = this.mainText;
		attackLabel.text += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius42", new string[]
		{
			this.attack,
			this.attack_new,
			string.Empty,
			string.Empty,
			string.Empty
		}) + '\n';
		UILabel precisionLabel = this.mainText;
		precisionLabel.text += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius43", new string[]
		{
			this.precision,
			this.precision_new,
			string.Empty,
			string.Empty,
			string.Empty
		}) + '\n';
		UILabel missLabel = this.mainText;
		missLabel.text += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius44", new string[]
		{
			this.miss,
			this.miss_new,
			string.Empty,
			string.Empty,
			string.Empty
		}) + '\n';
		UILabel speedLabel = this.mainText;
		speedLabel.text += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius45", new string[]
		{
			this.speed,
			this.speed_new,
			string.Empty,
			string.Empty,
			string.Empty
		}) + '\n';
		UILabel extraDamageLabel = this.mainText;
		extraDamageLabel.text += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius46", new string[]
		{
			this.extradamage,
			this.extradamage_new,
			string.Empty,
			string.Empty,
			string.Empty
		}) + '\n';
		this.mainText.text += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius47", new string[]
		{
			this.reducedamage,
			this.reducedamage_new,
			string.Empty,
			string.Empty,
			string.Empty
		});
		// The header describes the plant currently selected in the talent window, not anything
		// passed to this method.
		TalentWindowControl talentWindowControl = GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl;
		this.orgPic.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(talentWindowControl.currentPlant.Pid);
		this.contentTitleDes.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(talentWindowControl.currentPlant.QualityId);
		this.contentTitleDes.text = talentWindowControl.currentPlant.GetOrganismBaseInfo().Name;
		// The title number is the new grade; for example, upgrading from 2 to 3 shows 3.
		this.contentTitleNum.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius49", new string[]
		{
			newSoulGrade.ToString(),
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		});
	}

	/// <summary>
	/// Looks up the new grade's SoulInfo and, unless the old grade is 0, the old grade's SoulInfo
	/// too. Every stat is stored scaled down by 100 as a string, so a stored SoulHp of 500 displays
	/// as 5.
	/// </summary>
	private void ReadData(int oldSoulGrade, int newSoulGrade)
	{
		SoulInfo soulInfoById = GameManager.GetInstance().SoulTalentManager.GetSoulInfoById(newSoulGrade);
		this.hp_new = (soulInfoById.SoulHp / 100).ToString();
		this.attack_new = (soulInfoById.SoulAttack / 100).ToString();
		this.precision_new = (soulInfoById.SoulPrecision / 100).ToString();
		this.miss_new = (soulInfoById.SoulMiss / 100).ToString();
		this.speed_new = (soulInfoById.SoulSpeed / 100).ToString();
		this.extradamage_new = (soulInfoById.SoulExtraInjure / 100).ToString();
		// The reduce-damage line reads SoulMissInjure, while the extra-damage line reads
		// SoulExtraInjure.
		this.reducedamage_new = (soulInfoById.SoulMissInjure / 100).ToString();
		// Grade 0 means the plant had no soul yet, so every old value shows as "0" and no lookup
		// is made.
		if (oldSoulGrade == 0) {
			this.hp = "0";
			this.attack = "0";
			this.precision = "0";
			this.miss = "0";
			this.speed = "0";
			this.extradamage = "0";
			this.reducedamage = "0";
		} else {
			SoulInfo soulInfoById2 = GameManager.GetInstance().SoulTalentManager.GetSoulInfoById(oldSoulGrade);
			this.hp = (soulInfoById2.SoulHp / 100).ToString();
			this.attack = (soulInfoById2.SoulAttack / 100).ToString();
			this.precision = (soulInfoById2.SoulPrecision / 100).ToString();
			this.miss = (soulInfoById2.SoulMiss / 100).ToString();
			this.speed = (soulInfoById2.SoulSpeed / 100).ToString();
			this.extradamage = (soulInfoById2.SoulExtraInjure / 100).ToString();
			this.reducedamage = (soulInfoById2.SoulMissInjure / 100).ToString();
		}
	}
}
