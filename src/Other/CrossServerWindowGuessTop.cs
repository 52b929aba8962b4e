/*
 * Shows the VIP prompt that CrossServerWindowGuessModel opens when the player's VIP is too low for
 * the top guess tier. InitUI stores the mode, 1 or 2, and picks the button text for it. Pressing
 * the button opens the VIP info window through TitleWindowControl, closes this window and its
 * father, and passes 2 to the cross-server control's SetClooseVIPWinWay.
 */
using UnityEngine;

public class CrossServerWindowGuessTop : NGUI_windowBase
{

	public UILabel buttonLabel;
	public int type;
	public UILabel title;

	public void InitUI(int type)
	{
		title.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServerFinalGuess15");

		this.type = type;

		if (type == 1) {			
			buttonLabel.text =GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServerFinalGuess12");
		} else if (type == 2) {		
			buttonLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServerFinalGuess13");
		}

	}
	//窗口点击事件接口
	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		
		if(gameObjName == "ButtonClose")
		{
			HideWindow(true);
			return;
		}

		if( gameObjName == "Button")
		{
			// Types other than 1 and 2 make the button do nothing.
			if(type == 1 ||type == 2)
			{
				TitleWindowControl titleWindowControl = GameManager.GetInstance().UIControlManager.GetControl("TitleWindowControl") as TitleWindowControl;
				titleWindowControl.PlayerNotVipInforWindow();
				GetFatherWindow().HideWindow(true);
                HideWindow(true);
				CrossServerControl crossServerControl = GameManager.GetInstance().UIControlManager.GetControl<CrossServerControl>() as CrossServerControl;
				crossServerControl.SetClooseVIPWinWay(2);
			}

		}
	}

	public override void Event_NetMessage(NetRequestNode netNode, net_state state)
	{
		base.Event_NetMessage(netNode, state);
		// Handles the 1052 PlayerGuess reply the same way as the guess window: it runs the node's
		// success callback with null once the data check passes.
		if (netNode.ID  == 1052 &&  netNode.description == "PlayerGuess") {
			if (GameManager.GetInstance ().NetWorkManager.CheckNetDataException (netNode) == true) {
				if (netNode.onLoadRequestFinish != null) {
					netNode.onLoadRequestFinish.Invoke (null);
				}
			}
		}
		
	}

}
