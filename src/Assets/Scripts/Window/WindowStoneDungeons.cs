/*
 * Chapter selection window for the stone dungeons. Each of the nine scene buttons, named "1" to
 * "9", sets the chapter id on FuBenManager and requests that chapter's cave info. Chapters 6 to 9
 * are refused with a low sound when their button reports actived == 3. InitStoneFuBenSenceData
 * must run first so that each button has its chapter data and stoneChapInfo is set for the
 * buy-count action.
 */
using UnityEngine;

public class WindowStoneDungeons : NGUI_windowBase {
	/// <summary>
	/// Index i holds the button for chapter i + 1; InitStoneFuBenSenceData fills them in chap_info
	/// order.
	/// </summary>
	public GameObject[] SenceButtons = new GameObject[9];	//关卡按钮，要求有9个;
	public StoneDungeonChapInfoClass stoneChapInfo;
	public UILabel TiaoZhanCountLabel;
	public GameObject HelpTips;
	
	
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);

		// Chapters 1 to 5 have no lock check. The chapter id is stored before the request because
		// the cave tip and star reward windows read it back through GetChatperID.
		if(gameObjName == "1")
		{
			Debug.Log("Coming 1 cave");
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().FuBenManager.SetChatperID(1);
			GameManager.GetInstance().FuBenManager.SendStoreFuBenCaveInfo(1,null);
		}
		else if(gameObjName == "2")
		{
			Debug.Log("Coming 2 cave");
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().FuBenManager.SetChatperID(2);
			GameManager.GetInstance().FuBenManager.SendStoreFuBenCaveInfo(2,null);
		}
		else if(gameObjName == "3")
		{
			Debug.Log("Coming 3 cave");
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().FuBenManager.SetChatperID(3);
			GameManager.GetInstance().FuBenManager.SendStoreFuBenCaveInfo(3,null);
		}
		else if(gameObjName == "4")
		{
			Debug.Log("Coming 4 cave");
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().FuBenManager.SetChatperID(4);
			GameManager.GetInstance().FuBenManager.SendStoreFuBenCaveInfo(4,null);
		}
		else if(gameObjName == "5")
		{
			Debug.Log("Coming 5 cave");
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().FuBenManager.SetChatperID(5);
			GameManager.GetInstance().FuBenManager.SendStoreFuBenCaveInfo(5,null);
		}
		else if(gameObjName == "6")
		{
			// The button index is the chapter number minus one, and an actived value of 3 blocks
			// entry. Chapters 7 to 9 below repeat this check at indices 6 to 8.
			if(SenceButtons[5].GetComponent<ButtonEachStoneDungeons>().actived==3)
			{
				GameManager.GetInstance().AudioManager.AddSound("button_low");
				Debug.Log("Coming 6 cave but it's actived == 3");
				return;
			}
			Debug.Log("Coming 6 cave");
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().FuBenManager.SetChatperID(6);
			GameManager.GetInstance().FuBenManager.SendStoreFuBenCaveInfo(6,null);
		}
		else if(gameObjName == "7")
		{
			if(SenceButtons[6].GetComponent<ButtonEachStoneDungeons>().actived==3)
			{
				GameManager.GetInstance().AudioManager.AddSound("button_low");
				Debug.Log("Coming 7 cave but it's actived == 3");
				return;
			}
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().FuBenManager.SetChatperID(7);
			GameManager.GetInstance().FuBenManager.SendStoreFuBenCaveInfo(7,null);
			Debug.Log("Coming 7 cave");
		}
		else if(gameObjName == "8")
		{
			if(SenceButtons[7].GetComponent<ButtonEachStoneDungeons>().actived==3)
			{
				GameManager.GetInstance().AudioManager.AddSound("button_low");
				Debug.Log("Coming 8 cave but it's actived == 3");
				return;
			}
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().FuBenManager.SetChatperID(8);
			GameManager.GetInstance().FuBenManager.SendStoreFuBenCaveInfo(8,null);
			Debug.Log("Coming 8 cave");
		}
		else if(gameObjName == "9")
		{
			if(SenceButtons[8].GetComponent<ButtonEachStoneDungeons>().actived==3)
			{
				GameManager.GetInstance().AudioManager.AddSound("button_low");
				Debug.Log("Coming 9 cave but it's actived == 3");
				return;
			}
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().FuBenManager.SetChatperID(9);
			GameManager.GetInstance().FuBenManager.SendStoreFuBenCaveInfo(9,null);
			Debug.Log("Coming 9 cave");
		}
		else if(gameObjName == "ButtonReturn")
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			MainWindowControl control=GameManager.GetInstance().UIControlManager.GetControl("MainWindowControl") as MainWindowControl;
			control.OpenWindow();
			HideWindow(true);
		}
		else if(gameObjName == "AddUseBook")
		{

			FuBenCtrl TreasureHuntFuBenCtrl2=GameManager.GetInstance().UIControlManager.GetControl("FuBenCtrl") as FuBenCtrl;
			
			// When buy_max_count is zero or below, only an error banner is shown and AddCount is
			// not called.
			if(TreasureHuntFuBenCtrl2.Sencedata.buy_max_count<=0)
			{
				GameManager.GetInstance().AudioManager.AddSound("button_low");
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActiveDungeonsChapter_ReachMaxValue"));
				
				return;
			}
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			// The button name is recorded on FuBenManager before AddCount, which receives the
			// chapter data and TiaoZhanCountLabel.
			GameManager.GetInstance().FuBenManager.SetAddCountButtonName(gameObjName);
			TreasureHuntFuBenCtrl2.AddCount(null,null,stoneChapInfo,TiaoZhanCountLabel);
		}
	}
	
	public void InitStoneFuBenSenceData(StoneDungeonChapInfoClass data)
	{

		this.stoneChapInfo = data;
		this.TiaoZhanCountLabel.text=data.count.ToString();
		// Precondition: chap_info has at most as many entries as SenceButtons (nine), and each
		// button carries a ButtonEachStoneDungeons component. Buttons beyond chap_info.Count are
		// left uninitialized.
		for(int i = 0; i<data.chap_info.Count ; i++)
		{
			this.SenceButtons[i].GetComponent<ButtonEachStoneDungeons>().DungeonsInfo = data.chap_info[i];
			this.SenceButtons[i].GetComponent<ButtonEachStoneDungeons>().InitButton();	
		}

	}


	
	
}
