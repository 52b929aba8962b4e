/*
 * Builds the sign-in window's state from a PVZ_signNewClass: a 25-slot daily calendar and a 7-slot
 * streak award row. Each slot is a QianDaoButtonInit whose click types decide what a press does.
 * SignCtrl calls InitSignAndLianXuSignAward with each SignInfo reply. Clicks come back through
 * buttonEventBase, which records the pressed button on SignCtrl and asks it for the daily or
 * streak award request. When that request succeeds, SignCtrl calls MsgSended with the recorded
 * button, which credits the reward locally and shows a banner. IsUpdateSign is a static string
 * shared by every instance through its getter and setter.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class PVZ_signWindowNew : NGUI_windowBase
{
	/// <summary>
	/// 签到window的父节点模型
	/// </summary>
	public GameObject UIParent;

	/// <summary>
	/// 签到数据
	/// </summary>
	public PVZ_signNewClass psnc;

	public List<NGUI_windowBase> LastWindows;

	/// <summary>
	/// Daily calendar buttons. InitSignAndLianXuSignAward reads indexes 0 to 24, so both this array
	/// and Data.SignAwards need at least 25 entries.
	/// </summary>
	public GameObject[] SignButtons = new GameObject[25];
	/// <summary>
	/// Streak award buttons, where slot a stands for a streak of a+1 days. Indexes 0 to 6 are read,
	/// so at least seven are needed, as are seven LianXuSignAwards.
	/// </summary>
	public GameObject[] LXSignAwardButtons;
	private PVZ_signWindowNew FatherWin;
	public GameObject panel;
	public GameObject List;
	public GameObject Calendar;
	public UIGrid UIGridCalendar;
	public UIGrid UIGridList;
	public UILabel LXSign;
	public UILabel MRSign;
	/// <summary>
	/// Reset to 0 at the start of each init and advanced once per calendar slot, so inside that
	/// loop it always equals i. It is static, so it is shared by every window instance.
	/// </summary>
	static public int j = 0;
	private static string IsUpdateSign;

	/// <summary>
	/// Fills the two heading labels from language keys when the window starts.
	/// </summary>
	protected override void begin()
	{
		base.begin();
		Debug.Log(GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		MRSign.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOSLG0");
		LXSign.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOSLG02");

	}

	/// <summary>
	/// Caches Data in psnc, which SetLXSignAwardButton reads later, so this must run before that
	/// method. It then configures the calendar slots, fills the streak slots and marks streak
	/// progress.
	/// </summary>
	public void InitSignAndLianXuSignAward(PVZ_signNewClass Data)
	{
		j = 0;
		psnc = Data;
		for (int i = 0; i <= 24; i++)
		{
			GameObject ButtonObjj = SignButtons[i];
			ButtonObjj.GetComponent<NGUI_buttonBase>().fatherWindow = this;
			//每次签到
			ButtonObjj.GetComponent<QianDaoButtonInit>().ButtonNumber = i + 1;
			ButtonObjj.GetComponent<QianDaoButtonInit>().ID = Data.SignAwards[j].AwardID;
			ToolInfo pti = GameManager.GetInstance().ToolManager.GetToolInfoByID(Data.SignAwards[j].AwardID);
			ButtonObjj.GetComponent<QianDaoButtonInit>().AwardCount = Data.SignAwards[j].AwardCount;
			ButtonObjj.GetComponent<QianDaoButtonInit>().Awardtype = Data.SignAwards[j].AwardType;
			ButtonObjj.GetComponentInChildren<UILabel>().text = "X" + Data.SignAwards[j].AwardCount.ToString();
			UITexture Texture = ButtonObjj.GetComponentInChildren<UITexture>();
			// Copies the material so that assigning mainTexture changes only this button's icon,
			// not every widget sharing the original material.
			Texture.material = new Material(Texture.material);
			Texture.material.mainTexture = GameManager.GetInstance().ToolManager.GetIconByImgID(pti.ToolImgId);
			j++;
			// Example with HasSigned 3 and IsTodaySign 1: slots 0 and 1 take this branch, slot 2
			// takes the next one (disabled, Noting), and slots 3 and up get ShowTip. With
			// IsTodaySign 0 instead, slots 0 to 2 take this branch, slot 3 becomes GetAward and
			// slots 4 and up get ShowTip. This branch shows the signed mark and enables the
			// button, but leaves SignClicktype as it was.
			if (i < Data.HasSigned - 1 || (i == Data.HasSigned - 1 && Data.IsTodaySign != 1))
			{
				ButtonObjj.GetComponent<UnityEngine.BoxCollider>().enabled = true;
				ButtonObjj.GetComponent<UIButton>().enabled = true;
				ButtonObjj.transform.FindChild("Bule").gameObject.SetActive(false);
				ButtonObjj.transform.FindChild("Signqiandao").gameObject.SetActive(true);
			}
			else if (Data.IsTodaySign == 1 && i == Data.HasSigned - 1)
			{
				// Today's already-signed slot: the collider and UIButton are turned off so it
				// can't be pressed.
				ButtonObjj.GetComponent<QianDaoButtonInit>().SignClicktype = QianDaoClickType.Noting;
				ButtonObjj.GetComponent<BoxCollider>().enabled = false;
				ButtonObjj.GetComponent<UIButton>().enabled = false;
				ButtonObjj.transform.FindChild("Bule").gameObject.SetActive(false);
				ButtonObjj.transform.FindChild("Signqiandao").gameObject.SetActive(true);

			}
			else if (Data.IsTodaySign == 0 && i == Data.HasSigned )
			{
				// On a day not yet signed, the slot at HasSigned is the claimable one. It gets the
				// Bule highlight and an unfilled sprite centre.
				ButtonObjj.GetComponent<QianDaoButtonInit>().SignClicktype = QianDaoClickType.GetAward;
				ButtonObjj.GetComponent<BoxCollider>().enabled = true;
				ButtonObjj.GetComponentInChildren<UISlicedSprite>().fillCenter = false;
				ButtonObjj.transform.FindChild("Signqiandao").gameObject.SetActive(false);
				ButtonObjj.transform.FindChild("Bule").gameObject.SetActive(true);
			}
			else if (i > Data.HasSigned || i == Data.HasSigned )
			{
				// Later slots only show a tip. When IsTodaySign is 0, the slot at HasSigned was
				// already taken by the branch above, so in that case this covers the later slots
				// only.
				ButtonObjj.GetComponent<QianDaoButtonInit>().SignClicktype = QianDaoClickType.ShowTip;
				ButtonObjj.transform.FindChild("Bule").gameObject.SetActive(false);
				ButtonObjj.transform.FindChild("Signqiandao").gameObject.SetActive(false);
				ButtonObjj.GetComponent<BoxCollider>().enabled = true;
			}

		}
		// Streak slots get their award data and icon. Unlike the calendar, the icon is set on the
		// UITexture directly, without copying its material.
		for (int a = 0; a <= 6; a++)
		{
			LXSignAwardButtons[a].GetComponent<QianDaoButtonInit>().ButtonNumber = a + 1;
			LXSignAwardButtons[a].GetComponent<QianDaoButtonInit>().ID = Data.LianXuSignAwards[a].AwardID;
			ToolInfo pti2 = GameManager.GetInstance().ToolManager.GetToolInfoByID(Data.LianXuSignAwards[a].AwardID);
			LXSignAwardButtons[a].GetComponent<QianDaoButtonInit>().AwardCount = Data.LianXuSignAwards[a].AwardCount;
			LXSignAwardButtons[a].transform.FindChild("Num").GetComponent<UILabel>().text = "X" + Data.LianXuSignAwards[a].AwardCount.ToString();
			LXSignAwardButtons[a].GetComponent<QianDaoButtonInit>().Awardtype = Data.LianXuSignAwards[a].AwardType;
			LXSignAwardButtons[a].transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = GameManager.GetInstance().ToolManager.GetIconByImgID(pti2.ToolImgId);

		}
		// A streak of n days, from 1 to 7, selects slot n-1. Values outside 0 to 7 match no case
		// and leave the streak slots' states as they were.
		if (Data.LianXuSignCount != 0)
		{
			switch (Data.LianXuSignCount)
			{
				case 1:
					SetLXSignAwardButton(0);
					break;
				case 2:
					SetLXSignAwardButton(1);
					break;
				case 3:
					SetLXSignAwardButton(2);
					break;
				case 4:
					SetLXSignAwardButton(3);
					break;
				case 5:
					SetLXSignAwardButton(4);
					break;
				case 6:
					SetLXSignAwardButton(5);
					break;
				case 7:
					SetLXSignAwardButton(6);
					break;
			}
		}
		else
		{
			// With no streak yet, only the first slot is switched to ShowTip and made pressable;
			// the other slots keep their earlier state.
			LXSignAwardButtons[0].GetComponent<QianDaoButtonInit>().SignAwardClicktype = QianDaoClickType.ShowTip;
			LXSignAwardButtons[0].GetComponent<UIButton>().enabled = true;
			LXSignAwardButtons[0].GetComponent<UnityEngine.BoxCollider>().enabled = true;

		}

	}

	/// <summary>
	/// Marks slots before k as done and non-pressable. Slot k is set from psnc.HasSignAwards: 1
	/// means claimed, 0 means claimable, and any other value leaves it untouched. Slots after k get
	/// ShowTip. Example with k = 2: slots 0 and 1 show qiandao, slot 2 is claimable if
	/// HasSignAwards is 0, and slots 3 to 6 get ShowTip.
	/// </summary>
	private void SetLXSignAwardButton(int k)
	{
		// This loop variable hides the static field j, so that field isn't changed here.
		for (int j = 0; j <= k; j++)
		{
			if (j != k)
			{
				LXSignAwardButtons[j].transform.FindChild("qiandao").gameObject.SetActive(true);
				LXSignAwardButtons[j].GetComponent<UIButton>().enabled = false;


			}
		}
		switch (psnc.HasSignAwards)
		{
			case 1:
				LXSignAwardButtons[k].transform.FindChild("qiandao").gameObject.SetActive(true);
				LXSignAwardButtons[k].GetComponent<QianDaoButtonInit>().SignAwardClicktype = QianDaoClickType.Noting;
				LXSignAwardButtons[k].GetComponent<UIButton>().enabled = true;
				break;
			case 0:
				LXSignAwardButtons[k].transform.FindChild("qiandao").gameObject.SetActive(false);
				LXSignAwardButtons[k].GetComponent<QianDaoButtonInit>().SignAwardClicktype = QianDaoClickType.GetAward;
				LXSignAwardButtons[k].transform.FindChild("Bule").gameObject.SetActive(true);
				LXSignAwardButtons[k].GetComponent<UIButton>().enabled = true;
				LXSignAwardButtons[k].GetComponent<UnityEngine.BoxCollider>().enabled = true;
				break;

		}
		for (int p = k + 1; p <= 6; p++)
		{
			LXSignAwardButtons[p].transform.FindChild("qiandao").gameObject.SetActive(false);
			LXSignAwardButtons[p].GetComponent<QianDaoButtonInit>().SignAwardClicktype = QianDaoClickType.ShowTip;
			LXSignAwardButtons[p].GetComponent<UIButton>().enabled = true;
			LXSignAwardButtons[p].GetComponent<UnityEngine.BoxCollider>().enabled = true;
		}

	}
	/// <summary>
	/// IsUpdateSign is private and static, so outside the class it is reachable only through this
	/// getter and SetIsUpdateSign.
	/// </summary>
	public static string GetIsUpdateSign()
	{
		return IsUpdateSign;
	}
	public static void SetIsUpdateSign(string sign)
	{
		IsUpdateSign = sign;
	}

	/// <summary>
	/// Every click first records the button on SignCtrl by name, so the later award reply can pass
	/// that object to MsgSended.
	/// </summary>
	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		SignCtrl ctl = GameManager.GetInstance().UIControlManager.GetControl("SignCtrl") as SignCtrl;
		ctl.SetClickButtonObj(gameObjName);
		if (gameObjName == "close")
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			MainWindowControl control = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
			control.OpenWindow();
			HideWindow();
		}
		else
		{
			GameObject QDbt = null;
			// Names A to G are the streak slots found under List; any other name except close is
			// looked up as a calendar slot.
			if (gameObjName == "A" || gameObjName == "B" || gameObjName == "C" || gameObjName == "D" || gameObjName == "E" || gameObjName == "F" || gameObjName == "G")
			{
				QDbt = List.transform.FindChild(gameObjName).gameObject;

			}
			else
			{
				QDbt = Calendar.transform.FindChild(gameObjName).gameObject;
			}
			//比如说虽然点了领取却需要的条件不足等情况下，是个可领取的状态但是没有领取方法
			if (QDbt.GetComponent<QianDaoButtonInit>().SignClicktype == QianDaoClickType.GetAward)
			{
				//当在点击的物品上显示tips显示时不会再发送协议
				if (QDbt.GetComponent<QianDaoButtonInit>().IsShowtips)
				{
					return;
				}
				// A calendar claim sends SignAward (1047), and a streak claim below sends
				// LXSignAward (1048). An open long-press tip blocks either request.
				ctl.SendGetAward();
			}
			// For ShowTip slots nothing is sent; the early return only skips the streak checks
			// while a tip is open.
			if (QDbt.GetComponent<QianDaoButtonInit>().SignClicktype == QianDaoClickType.ShowTip)
			{
				if (QDbt.GetComponent<QianDaoButtonInit>().IsShowtips)
				{
					return;
				}
			}
			if (QDbt.GetComponent<QianDaoButtonInit>().SignAwardClicktype == QianDaoClickType.GetAward)
			{
				if (QDbt.GetComponent<QianDaoButtonInit>().IsShowtips)
				{
					return;
				}
				ctl.SendGetLXAward();
			}
			if (QDbt.GetComponent<QianDaoButtonInit>().SignAwardClicktype == QianDaoClickType.ShowTip)
			{
			}

		}
	}
	/// <summary>
	/// Credits the pressed button's reward locally according to its Awardtype and shows a banner;
	/// types other than 1, 2 or 3 change nothing. SignCtrl calls this after a successful award
	/// reply.
	/// </summary>
	public void MsgSended(GameObject qiandaoButton)
	{
		//按点击的物品获取它要刷新的类型
		int ID = qiandaoButton.GetComponent<QianDaoButtonInit>().ID;
		int Count = qiandaoButton.GetComponent<QianDaoButtonInit>().AwardCount;
		int Awardtype = qiandaoButton.GetComponent<QianDaoButtonInit>().Awardtype;
		//1金币数据	2PVZ券数据	3道具数据

		if (Awardtype == 1)
		{
			Debug.Log("更新金币数据");
			// Adds Count straight to the cached player totals; nothing here reads them back from
			// the server.
			GameManager.GetInstance().PlayerManager.playerInfo.gold_count += Count;
			string str = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WindowContinuousLogin03", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(str);


		}
		else if (Awardtype == 2)
		{
			Debug.Log("更新金卷数据");
			GameManager.GetInstance().PlayerManager.playerInfo.RMB_count += Count;
			string str = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WindowContinuousLogin04", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(str);
		}
		else if (Awardtype == 3)
		{
			Debug.Log("更新道具数据");
			GameManager.GetInstance().WareHouseManager.AddTool(ID, Count);
			string str = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WindowContinuousLogin05", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(str);
		}
	}

}
