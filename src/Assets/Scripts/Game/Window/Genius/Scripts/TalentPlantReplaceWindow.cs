/*
 * Plant picker window: sets up a 48-slot grid and pages through it with the next and previous
 * buttons.
 */
using UnityEngine;

public class TalentPlantReplaceWindow : NGUI_windowBase
{
	public NGUI_contentBase1 contentBase;

	protected override void begin()
	{
		base.begin();
		// Both calls use the same slot count of 48.
		this.contentBase.init(48);
		this.contentBase.updateAllIndex(48);
	}

	public override void ButtonEventBase(GameObject button)
	{
		base.ButtonEventBase(button);
		if (button.name == "next_btn") {
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			this.contentBase.moveDown();
		}
		if (button.name == "prev_btn") {
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			this.contentBase.moveUp();
		}
	}
}
