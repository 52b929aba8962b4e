/*
 * Shows one talent ball: its name and level label, a level effect, the plus button and a tooltip
 * on press. SetInfo stores the PropType, resolves the current and next TalentInfo from the
 * selected plant's talent levels and returns the level. It refreshes the effect only when the
 * level changed and hides the plus button at level 10. The stored TalentInfo pair is what the
 * press tooltip displays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlantTalentProperty : pvz_monobase {
	
	public UILabel nameAndLevelLabel;
	public UILabel nextSoulNeedLabel;
	public Transform crossButton;
	
	private PropType mPropType;
	private PlantTalentPropToolTip toolTip;
	private GameObject effect;
	private TalentWindowControl talentWinControl;
	/// <summary>
	/// Both start at -1, so the first SetAnim call always runs. After that, SetAnim skips work
	/// while the two are equal.
	/// </summary>
	private int curTalentLevel = -1;
	private int lastTalentLevel = -1;
	private TalentInfo talentInfo = new TalentInfo();
	private TalentInfo nextTalentInfo = new TalentInfo();
	
	public int SetInfo(PropType propType)
	{
		mPropType = propType;
		int returnValue = SetNameAndLevelLabel();
		SetAnim(curTalentLevel.ToString());
		CheckShowCrossBtn();
		return returnValue;
	}
	
	private int SetNameAndLevelLabel()
	{
		// 设置Lv.xx
		if (talentWinControl == null) {
			
			talentWinControl = GameManager.GetInstance().UIControlManager.CreateControl<TalentWindowControl> () as TalentWindowControl;
		}
		if (talentWinControl == null) {
			
			Debug.LogError("Control   is  null");				
		}
		if (talentWinControl.currentPlant == null) {
			
			Debug.LogError("Plant  is  null");
		}
		
		int returnValue = 0;
		
		// The talent id comes from the shared typeVsId table on the window's
		// PlantTalentProperties, indexed by PropType.
		string typeId = talentWinControl.talentWindow.pTp.GetComponent<PlantTalentProperties>().typeVsId[(int)mPropType];
		
		
		List<SoulTalentInfo.TalentLevel> Talentlistlevel =  talentWinControl.currentPlant.SoulTalent.talentLevels;
		
		foreach(SoulTalentInfo.TalentLevel tl in Talentlistlevel )
		{
			
			
			string temp = tl.id;
			if(temp == typeId)
			{
				returnValue = tl.level;
				
				// Removing the talent_ prefix gives the number for the name lookup, e.g. talent_4
				// gives 4.
				int type = int.Parse(tl.id.Replace("talent_", string.Empty));
				
				curTalentLevel = tl.level;
				nameAndLevelLabel.text = "Lv." + tl.level + SoulTalentName.GetTalentName (type).TalentName;
				
				nameAndLevelLabel.color = GameManager.GetInstance().OrganismManager.GetTalentSoulColorSoulLevel(tl.level);
				
				
				// Level 0 has no TalentInfo of its own, so one is built with an id ending in _0
				// and level 1's values. The tooltip then parses level 0 from the id and still has
				// a description.
				if (tl.level == 0) {
					
					TalentInfo first = GameManager.GetInstance().SoulTalentManager.GetTalentInfoById (typeId + "_" + (tl.level + 1).ToString ());
					talentInfo = new TalentInfo (typeId + "_" + tl.level, first.AddEffect, first.Probability, first.NeedStoneId, first.NeedStoneAmount, first.UserGrade, first.OrgGrade, first.TalentDescrition);
				} else {
					
					talentInfo = GameManager.GetInstance().SoulTalentManager.GetTalentInfoById(typeId + "_" + tl.level);
				}
				// nextTalentInfo is only refreshed below level 10. At level 10 it keeps its
				// earlier value.
				if(tl.level <10)
				{
					
					nextTalentInfo = GameManager.GetInstance().SoulTalentManager.GetTalentInfoById(typeId + "_"+ (tl.level+1).ToString());
					
				}
				
				break;
			}
		}
		
		return returnValue;
	}
	
	private void SetToolTipInfo(int tLevel)
	{
		
	}
	private void SetAnim(string lv)
	{
		// On a level change the old effect is destroyed. For a level above 0 a new effect is
		// loaded by appending the level to the path, e.g. level 3 loads ..._3, and placed under
		// the ball's parent at z -20.
		if(lastTalentLevel == curTalentLevel)
		{
			return;
		}
		lastTalentLevel = curTalentLevel;
		
		if(effect != null)
		{
			DestroyObject(effect);
		}
		
		if(lv == "0")
		{
			if(effect != null)
			{
				DestroyObject(effect);  
			}
			return;
		}
		String path = "PVZ/effect/Tianfu_effect/Effect_TianFuQiu/Effect_TianFuQiu_";
		effect = GameManager.GetInstance().NGUIManager.CreateEffect(path + lv);
		effect.transform.parent = this.transform.parent;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3(0, 0, -20);
	}
	
	private void CheckShowCrossBtn()
	{
		// At level 10 the plus button is hidden by scaling it to zero rather than by deactivating
		// it.
		if(curTalentLevel == 10)
		{
			crossButton.localScale = UnityUtilty.GetVector3Zero();
		}
		else
		{
			if(crossButton.localScale != Vector3.one)
			{
				crossButton.localScale = Vector3.one;
			}
		}
		
	}
	
	void OnPress(bool show)
	{
		if(show)
		{
			// The tooltip receives the stored current and next TalentInfo, so SetInfo has to run
			// first for it to show this ball's data.
			if(toolTip == null)
			{               
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				toolTip = GameManager.GetInstance().NGUIManager.OpenWindow<PlantTalentPropToolTip>("TalentBallTip");
				toolTip.InitPanel(this.gameObject, mPropType, talentInfo, nextTalentInfo);
			}
		}
		else
		{
			if(toolTip != null)
			{
                toolTip.hideWindow();
            }
		}
	}
}
