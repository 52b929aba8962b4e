/*
 * Soul-level tooltip for the selected plant. initPanel places itself next to the pressed object
 * and updates the level display. It fills one label with the current soul bonuses and, when a next
 * soul level exists, the other two with its bonuses and the talent levels it requires.
 * GetFormatPropsString builds the seven stat lines, and getSoulNeed lays out the requirement list
 * three per row.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlantTalentToolTip : NGUI_windowBase 
{	
	public UILabel labelContent;
	public UILabel labelContent1;
	public UILabel labelContent2;
	public PlantTalentTooltipLevelDisplay toolTipLevelDisplay;
	
	private TalentWindowControl talentWinControl;
	
	public void initPanel(GameObject picObj)
	{
		transform.parent = picObj.transform.parent;
		talentWinControl = GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl;
		OrganismsInfo currentOrg = talentWinControl.currentPlant;
		
		toolTipLevelDisplay.SetLevel();
		SoulInfo curSoul = null;
		SoulInfo nextSoul = null;
		
		int level = currentOrg.SoulTalent.soul;
		// Soul 0 has no current SoulInfo, so the all-zero table is shown. Soul 10 gets no next
		// level.
		if(level != 0)
		{
			curSoul = GameManager.GetInstance().SoulTalentManager.GetSoulInfoById(level);
		}
		if(level != 10)
		{
			nextSoul = GameManager.GetInstance().SoulTalentManager.GetSoulInfoById(level + 1);
		}
		if(nextSoul != null)
		{                       
			// A next entry whose SoulGrade is not above the current level is dropped, so no
			// next-level text is written.
			if( nextSoul.SoulGrade <= level)
			{
				nextSoul = null;
			}
		}	
		string strTemp = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius34")
			+ "\n";
		if(curSoul != null){
			
			labelContent.text = strTemp + GetFormatPropsString(curSoul);
		}else{
			
			labelContent.text =  strTemp + GetFormatPropsString(null);
		}
		// When there is no next soul level, labelContent1 and labelContent2 are left with whatever
		// text they held.
		if(nextSoul != null)
		{
			labelContent1.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius9")
				+ "\n"
					+ GetFormatPropsString(nextSoul);
			labelContent2.text = getSoulNeed(nextSoul);
		}
	}
	
	/// <summary>
	/// Each stat is stored on a 100 scale and shown as a percent, e.g. SoulHp 1500 shows 15%. A
	/// null soul prints every line as 0%. The padding differs from line to line to keep the values
	/// aligned.
	/// </summary>
	private string GetFormatPropsString(SoulInfo soul)
	{
		string retString = string.Empty;
		string newLineChar = "\n";
		string threeSpace = "         ";
		string twoSpace = "  ";
		string fourSpace = "            ";
		if(soul != null)
		{
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius2")
				+ fourSpace + (soul.SoulHp / 100) + "%" + newLineChar;
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius3")
				+ threeSpace +  (soul.SoulPrecision / 100) + "%" + newLineChar;
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius4")
				+ threeSpace +  (soul.SoulSpeed / 100) + "%" + newLineChar;
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius5")
				+ threeSpace +  (soul.SoulAttack / 100) + "%" + newLineChar;
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius6")
				+ threeSpace +  (soul.SoulMiss / 100) + "%" + newLineChar;
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius7")
				+ twoSpace +  (soul.SoulExtraInjure / 100) + "%" + newLineChar;
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius8")
				+ twoSpace +  (soul.SoulMissInjure / 100) + "%" + newLineChar;
		}
		else
		{
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius2")
				+ fourSpace + "0%" + newLineChar;
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius3")
				+ threeSpace +  "0%" + newLineChar;
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius4")
				+ threeSpace +  "0%" + newLineChar;
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius5")
				+ threeSpace +  "0%" + newLineChar;
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius6")
				+ threeSpace +  "0%" + newLineChar;
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius7")
				+ twoSpace +  "0%" + newLineChar;
			retString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius8")
				+ twoSpace +  "0%" + newLineChar;
		}
		return retString;
	}
	
	private string getSoulNeed(SoulInfo soul)
	{
		string result = string.Empty;
		int posTemp = 0;
		List<string> needList = soul.RequireTalentList;
		Debug.LogError("Require Talent list count::::"+ needList.Count);
		foreach(string requireTalentLevel in needList)
		{
			posTemp++;			
			// Each entry is read by position like a talent level id, e.g. talent_2_6 gives talent
			// 2 at Lv.6.
			int requireTalentTypeInt = int.Parse(requireTalentLevel.Substring(7,1));
			string record = SoulTalentName.GetTalentName(requireTalentTypeInt).TalentName + ":Lv." + requireTalentLevel.Substring(9);
			result += record;
			// A line break follows every third entry, and spacing follows the others, so five
			// entries make a row of three and a row of two.
			if(posTemp%3 == 0){
				result+="\n";
			}else{
				result+="           ";
			}
		}
		
		return result;
	}
}
