/*
 * Shows the preliminary or final rules by choosing title and body language keys from
 * CrossServerRuleType. OK plays the click sound and hides the window.
 */
using UnityEngine;

public class CrossServerRuleWindow : NGUI_windowBase {

	public UILabel TitleLabel;

	public UILabel RulesLabel;

	public enum CrossServerRuleType{
		PriliminaryRule,
		FinalRule
	};

	/// <summary>
	/// The collider is set before the labels; any other enum value leaves the labels as they were.
	/// </summary>
	public void InitRuleWindow(CrossServerRuleType ruleType)
	{
		SetWindowCollider ();
		switch (ruleType) {
		case CrossServerRuleType.PriliminaryRule:
			TitleLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServer_preliminaryRule");
			RulesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServer_preliminaryRuleInfo");
			break;
		case CrossServerRuleType.FinalRule:
			TitleLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServer_FinalRule");
			RulesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServer_FinalRuleInfo");
			break;
		default:
			break;
		}
	}

	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);

		if (gameObjName == "OkButton") {
			GameManager.GetInstance().AudioManager.AddSound("button_normal");//按钮点击音效
			HideWindow(true);
		}
	}
}
