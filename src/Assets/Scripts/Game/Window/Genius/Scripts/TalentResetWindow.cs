/*
 * Confirmation dialog for resetting the current plant's talents. Confirming sends the reset
 * request and routes the reply to TalentWindow's success and fail handlers.
 */
using System;
using UnityEngine;

public class TalentResetWindow : NGUI_windowBase
{
	private OrganismsInfo mPinfo;
	private TalentWindowControl talentWinControl;

	protected override void init()
	{
		base.init();
		this.talentWinControl = (GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl);
	}

	public override void ButtonEventBase(GameObject button)
	{
		base.ButtonEventBase(button);
		if (button.name == "ButtonReset") {
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			// Set before the request so that OnLoadingSuccessEvent takes the reset branch when the
			// reply arrives.
			this.talentWinControl.talentWindow.currentBtnType = TalentWinBtnType.TalentReset;
			GameManager.GetInstance().OrganismManager.RestTalent(this.talentWinControl.currentPlant.Id, new Action<object>(this.talentWinControl.talentWindow.OnLoadingSuccessEvent), new Action<object>(this.talentWinControl.talentWindow.OnLoadingFailEvent));
			return;
		}
		if (button.name == "ButtonClose") {
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			// Closing here only hides the dialog; after a successful reset,
			// TalentWindow.ShowResetResult hides it instead.
			this.HideWindow(true);
		}
	}
}
