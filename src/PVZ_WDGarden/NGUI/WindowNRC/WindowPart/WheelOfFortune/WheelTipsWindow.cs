/*
 * Confirmation dialog for wheel draws. One of three init methods sets `type` to 1, 2 or 3, shows
 * both buttons and picks the label text. Sure passes `type` to
 * `WheelWindowControl.RequestGetLotteryToolInfo` and hides the dialog; Cancel hides it and resets
 * the parent `WheelWindow`'s buttons. `GetDialLotteryInfoDate` forwards a lottery result to the
 * `WheelWindow` it opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class WheelTipsWnidow : NGUI_windowBase
{
	public UILabel wheelLabel;
	private WheelDataClass.DialLotteryInfo dDialLottery;
	private WheelWindow wheelWindow;
	private int type;
	public GameObject CancelButton;
	public GameObject SureButton;
	private static Dictionary<string, int> td;

	public void GetDialLotteryInfoDate (WheelDataClass.DialLotteryInfo dInfo)
	{
		dDialLottery = dInfo;
		WheelWindow asWindow = GameManager.GetInstance().NGUIManager.OpenWindow<WheelWindow>("WheelWindow");
		if (asWindow != null) {
			asWindow.GetdialLotteryInfoDate (dDialLottery);
		}
	}
	public void InitWheelGratisWnidow ()
	{
		type = 1;
		CancelButton.SetActive(true);
		SureButton.SetActive(true);
		wheelLabel.text =	GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogWheelDes4");
	}

	public void InitWheelOnceWnidow ()
	{
		type = 2;
		CancelButton.SetActive(true);
		SureButton.SetActive(true);
		wheelLabel.text =	GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogWheelDes1");
	}
	public void InitTwiceWindow ()
	{
		type = 3;
		CancelButton.SetActive(true);
		SureButton.SetActive(true);
		wheelLabel.text =	GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogWheelDes2");
	}
	/// <summary>
	/// State 1 plays the normal click and state 2 the low one; any other value is silent.
	/// </summary>
	private void addSoundForBtn(int state){
		if(state == 1){
			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
		}else if (state == 2){
			GameManager.GetInstance ().AudioManager.AddSound ("button_low");
		}
	}
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);
		WheelWindowControl wheelWindow = (WheelWindowControl)GameManager.GetInstance().UIControlManager.GetControl<WheelWindowControl>();
		switch (gameObjName) {
		case "SureButton":
				addSoundForBtn(1);
				// `type` stays at its default of 0 if no init method ran before Sure was pressed.
				wheelWindow.RequestGetLotteryToolInfo (type);
				HideWindow(true);
				break;
		case "CancelButton":
				addSoundForBtn(1);
				HideWindow(true);
				(fatherWindow as WheelWindow).DefaultButtonStatus ();
				break;
		}
		
	}
}
