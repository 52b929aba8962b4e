/*
 * Help popup that closes on any press. When it begins, it moves to the talent window's help button
 * position at z -100.
 */
using UnityEngine;

public class GeniusUpgradeHelpTips : NGUI_windowBase {
	
	void OnPress()
	{
		hideWindow();
	}

	protected override void begin ()
	{
		base.begin ();
		TalentWindowControl talentWindowControl = GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl;
		NGUI_buttonBase buttonHelp = talentWindowControl.talentWindow.buttonHelp;
		transform.localPosition = new Vector3(buttonHelp.transform.localPosition.x, buttonHelp.transform.localPosition.y, -100);
	}
}
