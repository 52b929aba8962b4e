/*
 * One slot in the plant picker grid. Clicking a filled, unlocked slot makes its plant the talent
 * window's current plant, refreshes that window and closes the picker. The four status markers can
 * be shown or hidden together.
 */
using UnityEngine;

public class TalentPlantReplaceButton : NGUI_buttonBase
{
	public UITexture ico;
	public UIFilledSprite HPBar;
	public UISprite HPBarBack;
	public UISprite background;
	public OrganismsInfo orgInfo;
	public bool isLock;
	/// <summary>
	/// Status markers indexed 0 garden, 1 arena, 2 territory and 3 server battle, as
	/// TalentPlantReplaceContent fills them; entries may stay null.
	/// </summary>
	public GameObject[] ico_InIco = new GameObject[4];

	public override void DoClickEvent()
	{
		base.DoClickEvent();
		// Empty slots have no plant and locked slots cannot be picked, so both clicks are ignored
		// after the base handling runs.
		if (this.orgInfo == null) {
			return;
		}
		if (this.isLock) {
			return;
		}
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		TalentWindowControl talentWindowControl = GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl;
		talentWindowControl.currentPlant = this.orgInfo;
		talentWindowControl.talentWindow.InitNeedData(this.orgInfo);
		this.fatherWindow.hideWindow();
	}

	/// <summary>
	/// Only non-null entries are toggled, so marker slots that were never filled are skipped.
	/// </summary>
	public void DisableIcoInfo()
	{
		GameObject[] array = this.ico_InIco;
		for (int i = 0; i < array.Length; i++) {
			GameObject gameObject = array[i];
			if (gameObject != null) {
				gameObject.SetActive(false);
			}
		}
	}

	public void EnableIcoInfo()
	{
		GameObject[] array = this.ico_InIco;
		for (int i = 0; i < array.Length; i++) {
			GameObject gameObject = array[i];
			if (gameObject != null) {
				gameObject.SetActive(true);
			}
		}
	}
}
