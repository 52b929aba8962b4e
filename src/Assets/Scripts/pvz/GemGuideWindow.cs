/*
 * Shows a guide when a talent upgrade lacks its required stone, names that stone, and offers ways
 * to get it. InitUI fills the description from the talent's NeedStoneId. ButtonEventBase flags the
 * talent window control, plays a click sound and, based on the pressed button's name, opens the
 * pit, shop, gem compound or stone copy window.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemGuideWindow: NGUI_windowBase
{    
	public UILabel Des;
	public bool IsFormTalentWin = false;
	static  Dictionary<string,int> rc;
	public void InitUI(TalentInfo talentInfo)
	{		
		string needStoneName;
		
		// The warehouse entry is tried first. When the player holds none of the stone it is null,
		// and the name comes from the general tool table by the same id.
		MyToolInfo myToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(talentInfo.NeedStoneId);
		if (myToolInfo != null) {
			needStoneName = myToolInfo.GetToolInfo().ToolName;
		} else {
			needStoneName = GameManager.GetInstance().ToolManager.GetToolInfoByID(talentInfo.NeedStoneId).ToolName;
		}
	
		// The stone name fills the first slot of the localized template, and the four remaining
		// slots are passed empty.
		Des.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GetStoneGuideDes01", needStoneName, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	
	public override void ButtonEventBase(GameObject button)
	{
		base.ButtonEventBase(button);
		
		TalentWindowControl twControl = GameManager.GetInstance().UIControlManager.GetControl("TalentWindowControl") as TalentWindowControl;
		// Set before the switch, so the flag is raised on every press, including button names that
		// match no case.
		twControl.IsFormTalentWin = true;
		switch(button.name){
		case "PitBtn":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			EnterPit();
			break;
		case "ShoppingBtn":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			EnterShop();
			break;
		case "GemCompound":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			EnterGemCompound();
			HideWindow(true);
			break;
		case "GemCopy":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			button.GetComponent<NGUI_buttonBase>().fatherWindow.HideWindow(true);
			EnterGemCopy();
			break;
		}
	}
	
	private void EnterPit()
	{
		
		int playerLevel = GameManager.GetInstance ().PlayerManager.playerInfo.level;
		// Below level 20 the player gets a low-tone sound and an error banner instead of the pit
		// window. Level 20 and above opens it.
		if (playerLevel < 20) {

			GameManager.GetInstance().AudioManager.AddSound("button_low");
			string message = GameManager.GetInstance().LanguageManager.GetLanguageByName("@firstpage009");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(message);
			
		} else {	

			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			JewelMineControl ctrl = GameManager.GetInstance().UIControlManager.GetControl<JewelMineControl> () as JewelMineControl;
			ctrl.OpenWindow ();
		}
	}
	private void EnterShop()
	{
		ShopWindowControl ctrl = GameManager.GetInstance ().UIControlManager.GetControl<ShopWindowControl> () as ShopWindowControl;
		if (ctrl != null) {
			// OpenPlace is set before OpenWindow so the shop opens marked as reached from the
			// talent window.
			ctrl.OpenPlace = ShopWindowControl.OpenShopWindowPlace.FromTalentWin;
			ctrl.OpenWindow ();
		}
	}
	
	private void EnterGemCompound()
	{
		TalentWindowControl ctrl = GameManager.GetInstance ().UIControlManager.GetControl<TalentWindowControl> () as TalentWindowControl;
		ctrl.ShowGemCompoundWindow();
	}
	
	private void EnterGemCopy()
	{
		
		
		FuBenCtrl fbCtrl = GameManager.GetInstance ().UIControlManager.GetControl<FuBenCtrl>()as FuBenCtrl;
		fbCtrl.OpenStoneFuBenWindow();
		
	}
}
