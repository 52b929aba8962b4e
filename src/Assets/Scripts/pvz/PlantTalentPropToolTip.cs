/*
 * Tooltip for one plant talent ball. InitPanel records the talent type, reparents the tooltip
 * under the pressed ball and builds a rich-text body from the current and next TalentInfo. begin
 * then shifts the position per type so the tip sits beside its ball. getPropAddNum turns an
 * AddEffect value into the type-specific localized line, and both it and begin read the type that
 * InitPanel stores.
 */
using UnityEngine;

public class PlantTalentPropToolTip : NGUI_windowBase 
{
	#region Unity inspector param
	public UILabel LabelName;
	
	public UILabel desLabel;
	
	public UILabel contentLabel;
	
	#endregion
	#region member variable
	/// <summary>
	/// Set by InitPanel. begin reads it for placement and getPropAddNum reads it to pick the text
	/// key.
	/// </summary>
	private PropType mPropType;
	#endregion
	
	protected override void begin ()
	{
		base.begin ();
		if(mPropType == PropType.MengGong)
		{
			// MengGong tips move 120 to the left with y held between -30 and -25. JingHua below
			// mirrors this, moving 120 to the right.
			transform.localPosition = new Vector3(transform.localPosition.x - 120,  Mathf.Clamp(transform.localPosition.y, -30, -25), transform.localPosition.z);
		}
		if(mPropType == PropType.QiangZhuang || mPropType == PropType.JiZhong || mPropType == PropType.HuanYin)
		{
			transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, -150, -155), transform.localPosition.y, transform.localPosition.z);  
		}
		if(mPropType == PropType.JiFeng)
		{
			// JiFeng tips keep their x and have y held between 155 and 160, above the ball.
			transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Clamp(transform.localPosition.y, 155, 160), transform.localPosition.z);  
		}
		if(mPropType == PropType.GuangDun || mPropType == PropType.PoJi || mPropType == PropType.DuWu)
		{
			transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, 150, 155), transform.localPosition.y, transform.localPosition.z);
		}
		if(mPropType == PropType.JingHua)
		{
			transform.localPosition = new Vector3(transform.localPosition.x + 120,  Mathf.Clamp(transform.localPosition.y, -30, -25), transform.localPosition.z);
		}
	}
	
	public void InitPanel(GameObject picObj, PropType type, TalentInfo curTalentInfo, TalentInfo nextTalentInfo)
	{
		mPropType = type;
		// Parenting to the pressed ball makes the per-type offsets in begin relative to that ball.
		transform.parent = picObj.transform;
		
		// TalentId is read by position. Character 7 is the single-digit talent number, and
		// everything from index 9 on is the level. For an id shaped like talent_3_5 this gives
		// talent 3 here and level 5 below.
		int tt = (int)System.Convert.ChangeType (curTalentInfo.TalentId.Substring (7, 1), typeof(int));
		LabelName.text = SoulTalentName.GetTalentName (tt).TalentName;
		desLabel.text = curTalentInfo.TalentDescrition;
		string content = string.Empty;
		
		Debug.LogError("curTalentInfo.Id:::::"+curTalentInfo.TalentId);
		int talentLevel = (int)System.Convert.ChangeType (curTalentInfo.TalentId.Substring (9), typeof(int));
		// Level 0 has no active effect, so the current-level block (level, chance and effect
		// lines) is skipped.
		if( talentLevel != 0 )
		{
			content += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius20") + talentLevel + "\n";
			// Probability is on a 10000 scale and shown as a percent, e.g. 2500 / 100 shows 25%. A
			// certain chance (10000) and the DuWu type print no chance line.
			if(curTalentInfo.Probability < 10000 && type != PropType.DuWu)
			{
				content += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius22") + (curTalentInfo.Probability / 100).ToString("F0") +"%" + "\n\n";
			}			
			
			content += getPropAddNum(curTalentInfo.AddEffect);
		}
		content += "\n";
		// Level 10 is the top, so no next-level block follows. Below it, the next level's text is
		// wrapped in the [2391DE] color tag, which is closed by [-].
		if( talentLevel != 10)
		{
			content += "[2391DE]" + GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius21") + (talentLevel + 1 ) +"\n";
			if(nextTalentInfo.Probability != 10000 && type != PropType.DuWu)
			{
				content += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius22") + (nextTalentInfo.Probability / 100) +"%"+ "\n\n";
			}
			
			content += (getPropAddNum(nextTalentInfo.AddEffect)) + "[-]";
			int playerLv = GameManager.GetInstance().PlayerManager.playerInfo.level;
			content += "[FFFFFF]" + GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius24")+ nextTalentInfo.UserGrade;
			// The plantGenius27 text is appended right after the required player grade when the
			// player's level is below it.
			if(playerLv < nextTalentInfo.UserGrade)
			{
				content += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius27") + "\n";
			}
			else
			{
				content += "\n";
			}
			
			// The tool table gives the stone's name, and the warehouse entry gives how many the
			// player owns.
			ToolInfo tInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(nextTalentInfo.NeedStoneId);
			MyToolInfo myToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(nextTalentInfo.NeedStoneId);
			if(tInfo != null)
			{
				content += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius26") + tInfo.ToolName;
				// A missing warehouse entry, a zero amount or any amount under NeedStoneAmount all
				// add the same plantGenius27 text after the stone name.
				if(myToolInfo == null || myToolInfo.ToolAmount == 0 || myToolInfo.ToolAmount  < nextTalentInfo.NeedStoneAmount)
				{
					content += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius27") + "\n";
				}
				else
				{
					content += "\n";
				}
			}
			else
			{
				// If the stone id is not in the tool table, the stone line is left out and only a
				// log line is printed.
				pvz_monobase.print("ERROR!!!!!!");
			}
		}
		contentLabel.text = content;
	}
	
	/// <summary>
	/// Returns an empty string when num is zero or negative, and for types with no branch here
	/// (GuangDun, PoJi). Most types pass num unchanged into their template. JingHua and DuWu read
	/// it on a 10000 scale and truncate to a whole percent, e.g. 1250 / 10000 * 100 = 12.5, shown
	/// as 12.
	/// </summary>
	private string getPropAddNum(decimal num)
	{ 
		string result = string.Empty;
		
		if(num > 0m)
		{
			if(mPropType == PropType.MengGong)
			{
				result += 	GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius35",num.ToString(), string.Empty, string.Empty, string.Empty, string.Empty) + "\n\n";
			}
			else if(mPropType == PropType.QiangZhuang)
			{
				result += 	GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius36",num.ToString(), string.Empty, string.Empty, string.Empty, string.Empty) + "\n\n";
			}
			else if(mPropType == PropType.JiZhong)
			{
				result += 	GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius37",num.ToString(), string.Empty, string.Empty, string.Empty, string.Empty) + "\n\n";
			}
			else if(mPropType == PropType.HuanYin)
			{
				result += 	GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius38",num.ToString(), string.Empty, string.Empty, string.Empty, string.Empty) + "\n\n";
			}
			else if(mPropType == PropType.JiFeng)
			{
				result += 	GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius39",num.ToString(), string.Empty, string.Empty, string.Empty, string.Empty) + "\n\n";
			}
			else if(mPropType == PropType.JingHua)
			{
				result += 	GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius40",((int)(num / 10000m * 100m)).ToString(), string.Empty, string.Empty, string.Empty, string.Empty) + "\n\n";
			}
			else if(mPropType == PropType.DuWu)
			{
				result += 	GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius40.5",((int)(num / 10000m * 100m)).ToString(), string.Empty, string.Empty, string.Empty, string.Empty) + "\n\n";
			}
		}
		return result;
	}
}
