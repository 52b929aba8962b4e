/*
 * Holds one sign-in slot's award data and click types, and shows a tip window on long press.
 * OnPress records the press time, and LateUpdate opens the tip once the press has lasted over 0.1
 * seconds. A release, or a press event while already pressed, hides the tip, and OnDrag cancels a
 * pending long press. Opening a tip sets IsShowtips, which makes DoClickEvent swallow the next
 * click and clear the flag; the sign window also checks this flag before sending requests.
 */
using UnityEngine;
using System;

public class QianDaoButtonInit : NGUI_buttonBase
{
	//表示点的是第几个btn
	public int ButtonNumber;
	public int ID;
	public int AwardCount;
	public int Awardtype;
	public QianDaoClickType SignClicktype;
	public QianDaoClickType SignAwardClicktype;
	public string Name;
	public string Desc;
	public string Condition;
	public bool IsShowtips=false;
	private GameObject TipsRoot;
	/// <summary>
	/// Holds Time.time at the start of the press, not a distance.
	/// </summary>
	private float thisdistance=0;
	private bool IsLongPress=false;
	
	public string GetSignName ()
	{
		ToolInfo pti = GameManager.GetInstance().ToolManager.GetToolInfoByID(ID);
		return pti.ToolName;
	}
	public string GetLXSignName ()
	{
		ToolInfo pti = GameManager.GetInstance().ToolManager.GetToolInfoByID(ID);
		if (pti == null) {
			Debug.LogError(" pti is null");
		}
		return pti.ToolName;
	}
	public string GetSignDescName ()
	{
		ToolInfo pti = GameManager.GetInstance().ToolManager.GetToolInfoByID(ID);
		return pti.ToolUseResult;
	}
	public string GetLXSignDescName ()
	{
		ToolInfo pti = GameManager.GetInstance().ToolManager.GetToolInfoByID(ID);
		return pti.ToolUseResult;
	}
	public override void DoClickEvent()
	{
		if (IsShowtips)
		{
			IsShowtips=false;
			Debug.Log("Hide the event when press is released!");
			return  ;
		}
		base.DoClickEvent();
	}
	void OnDrag()
	{
		IsLongPress = false;
	}
	void OnPress(bool pressed)
	{
		Debug.Log("........is presss::...."+pressed.ToString());
		if (pressed&&!IsLongPress)
		{
			IsLongPress=true;
			thisdistance=Time.time;
		}
		else {
			IsLongPress=false;
			PVZ_activity_showTips windows=GameManager.GetInstance().NGUIManager.GetWindowByType<PVZ_activity_showTips>()as PVZ_activity_showTips;
			if(windows!=null){
				windows.HideWindow();
			}
		}
	}
	void LateUpdate()
	{
		if (IsLongPress)
		{
			// Runs every frame while the button is held, but ShowTips opens nothing new while its
			// tip window is still active.
			if (Time.time-thisdistance>0.1f)
			{
				ShowTips ();
			}
		}
	}
	private void ShowTips()
	{
		if (TipsRoot == null || !TipsRoot.gameObject.activeSelf)
		{
			IsShowtips = true;
			TipsRoot = GameManager.GetInstance().NGUIManager.OpenWindow("PVZ_activity_showTips");
			TipsRoot.transform.parent = transform;
			UILabel[] labels = TipsRoot.GetComponentsInChildren<UILabel>();
			foreach (UILabel l in labels)
			{
				if (l.name.Equals("Name"))
				{
					l.text = GetSignName();
				}
				if (l.name.Equals("Desc"))
				{
					l.text = GetSignDescName();
				}
				if (l.name.Equals("Condition"))
				{
					// Streak slots A to G and calendar slots use different condition texts, both
					// filled with ButtonNumber.
					if (name == "A" || name == "B" || name == "C" || name == "D" || name == "E" || name == "F" || name == "G")
					{
						int count = ButtonNumber;
						string strCon = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS256", count.ToString(), null, null, null, null);
						l.text = strCon;
					}
					else
					{
						int Count = ButtonNumber;
						string strCon = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS255", Count.ToString(), null, null, null, null);
						l.text = strCon;
					}
				}
			}
		}
	}
}
