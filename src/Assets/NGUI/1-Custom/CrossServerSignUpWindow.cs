/*
 * Shows the cross-server sign-up window. InitSignUpWindow fills the rule text, greys out and
 * disables the button if the player has already signed up, and starts a countdown of the
 * registration time left; DoUpdate refreshes that countdown once per second. Pressing sign-up
 * first checks the player's level against the rule's minimum. It then opens the plant selection
 * window for cross-server sign-up. The line-up string chosen there is sent through the
 * cross-server control, and on success the warehouse is updated, a banner is shown and the window
 * closes.
 */
using System;
using UnityEngine;

public class CrossServerSignUpWindow : NGUI_windowBase
{
	public UILabel TitleLabel;
	public UILabel LeftTime;
	public UILabel RuleLabel;
	public UIButton SignUpButton;
	public UISprite SignUpBg;
	public UILabel SignUpLabel;
	/// <summary>
	/// This is set only at the end of InitSignUpWindow, so DoUpdate never calls SetTime before rule
	/// is assigned.
	/// </summary>
	bool beginTimeBack = false;
	float currentTime;
	private CrossServerControl crossServerControl;
	private CrossServerRuleDescription rule;
	#region
	public void InitSignUpWindow(CrossServerRuleDescription rule,CrossServerControl crossServerControl)
	{
		this.SetWindowCollider();
		this.rule = rule;
		this.crossServerControl = crossServerControl;
		string ruleStr =  GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowApply3",
		                  rule.min_level.ToString(),rule.reg_end,rule.qua_start);
		RuleLabel.text = ruleStr;

		if(rule.is_sign ==1)
		{
			SignUpBg.spriteName = "GrayButton";
			SignUpLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServerSignUp_HasSignUP");
			SignUpButton.collider.enabled = false;
		}

		currentTime = Time.time;
		SetTime();
		beginTimeBack = true;
	}

	protected override void DoUpdate ()
	{
		base.DoUpdate ();
		if(beginTimeBack &&Time.time-currentTime>=1)
		{
			currentTime = Time.time;
			SetTime ();
		}
	}
	void SetTime()
	{
		// A negative remainder means the countdown has ended, so nothing more is shown or
		// decremented.
		if(rule.reg_remain <0)
		{
			return;
		}
		// At zero the time row is hidden, and the decrement below takes reg_remain to -1, so later
		// ticks stop at the guard above.
		if(rule.reg_remain ==0)
		{
			this.LeftTime.transform.parent.gameObject.SetActive(false);
		}
		rule.reg_remain--;
		// Example: a value of 90061 after the decrement gives 1 day, 1 hour and 1 minute; the
		// leftover second is not shown.
		TimeSpan ts = new TimeSpan(0,0,rule.reg_remain);
		LeftTime.text = ts.Days +GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowApply10");
		LeftTime.text += ts.Hours+GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowApply11");
		LeftTime.text +=ts.Minutes+GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowApply12");
	}
	private void SignUp()
	{
		if(rule ==null)
		{
			return;
		}
		// The level check runs on the client before the selection window opens, and a banner names
		// the required level.
		if(GameManager.GetInstance().PlayerManager.playerInfo.level<rule.min_level)
		{
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(
				GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowApply5",
                  rule.min_level.ToString()));
			return;
		}

		GameManager.GetInstance().BattleManager.ChoosePlantControl.OpenWindow ();
		ChoosePlantCtrl choosePlantCtrl = (GameManager.GetInstance ().UIControlManager.GetControl ("ChoosePlantCtrl") as ChoosePlantCtrl);
		// Marks the selection window as a cross-server battle before it is set up for this
		// sign-up.
		choosePlantCtrl.IsformServerBattle = true;
		GameManager.GetInstance ().BattleManager.ChoosePlantControl.InitChoosePlantWindowForLayoutRanks (BattleType.SpanServerSignUp,null,null,
		                                                                                                 (str)=>{
			// str is the line-up chosen in the plant window; after the server accepts it, the same
			// string is passed to the warehouse.
			crossServerControl.RequestCrossServerSignUp(str,(obj)=>
			                                            {

				GameManager.GetInstance().WareHouseManager.UpOrgListInServerBattle(str);
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName
				                                          ("@PVZ_WindowApply8"));
				HideWindow(true);
			},null);
			
		}, null);

	}
	
	//窗口点击事件接口
	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase( gameObjName);
		
		switch(gameObjName){
		case "SignUpButton":
			{
				SignUp();
			}break;
		case "CloseButton":
			{
				HideWindow(true);
			}break;
		}
	}
	
	#endregion
}
