/*
 * Tooltip and choice windows for tools and organisms. ComToolTips copies name, condition and
 * result text from a ToolInfo or an OrganismsBaseInfo. ForgetSkillWindow shows an organism's
 * skills as checkboxes. On confirm it passes the picked skill, or in Main mode the active skill,
 * to OnClickOkEvent, then fires OnOptionWindowCloseEvent and hides. PVZ_buttonEvolve only carries
 * evolution data through properties. PVZ_buttonEvolve_1 opens a PVZ_buttonEvolve_1Tips window
 * while pressed, and that window fills its labels and number widgets from an OrganismsInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class ComToolTips : NGUI_windowBase {

	public UILabel LabelName;
	public UILabel useCondition;
	public UILabel useResult;
	 
	public void initPanel(ToolInfo tool) {
		LabelName.text = tool.ToolName;
		useCondition.text = tool.ToolUseCondition;
		useResult.text = tool.ToolUseResult;
	}

	public void initPanel(OrganismsBaseInfo org) {
		LabelName.text = org.Name;
		useCondition.text = org.UseCondition;
		useResult.text = org.UseResult;
	}
}

public class ForgetSkillWindow : NGUI_windowBase
{
	public UILabel titleDes;
	public UICheckbox[] checkbox;
	
	private OrganismsInfo chooseOrg;
	
	public System.Action OnClickCancelEvent;
	public System.Action<object> OnClickOkEvent;
	public System.Action OnOptionWindowCloseEvent;
	
	public ForgetSkillType mySkillType;
	
	/// <summary>
	/// Shows one checkbox per skill in list order, so checkbox i stands for skill i, and the skill
	/// list must not be longer than checkbox. mySkillType is left as it was.
	/// </summary>
	public void initWindow(OrganismsInfo org)
	{
		chooseOrg=org;
		
		OrganismQualityInfo qi=GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId);
		int skillNum=qi.CanLearnSkillNum;
		
		titleDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS054",qi.QualityName,skillNum.ToString(),string.Empty,string.Empty,string.Empty);
		
		List<SkillInfo> skillList=org.GetOrgSkillInfoList();
		
		foreach(UICheckbox uc in checkbox)
		{
			uc.gameObject.SetActive(false);
		}
		
		int index=0;
		foreach(SkillInfo sik in skillList)
		{
			checkbox[index].gameObject.SetActive(true);
			checkbox[index].transform.FindChild("skillName").GetComponent<UILabel>().text = "lv."+sik.grade+" "+sik.name+GetSkillActiveInfo(sik);
			index++;
		}
		
	}

	/// <summary>
	/// Main shows only the first checkbox, holding the first skill whose touch_off is 2, and keeps
	/// that skill in activeSkill. Assit lists every skill, as the one-argument overload does, and
	/// also stores chooseOrg.
	/// </summary>
	public void initWindow(OrganismsInfo org,ForgetSkillType skillType)
	{
		mySkillType = skillType;
		switch(skillType)
		{
		case ForgetSkillType.Main:
		
			titleDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window053");

			
			foreach(UICheckbox uc in checkbox)
			{
				uc.gameObject.SetActive(false);
			}
			
			checkbox[0].gameObject.SetActive(true);



			SkillInfo skillone = GetActiveSkill(org);
			activeSkill = skillone;
			// If no skill has touch_off 2, the checkbox stays visible with its previous text and
			// activeSkill is null.
			if(skillone != null)
			{
				checkbox[0].transform.FindChild("skillName").GetComponent<UILabel>().text = "lv."+skillone.grade+" "+skillone.name+GetSkillActiveInfo(skillone);
			}
		
			break;

		case ForgetSkillType.Assit:
			chooseOrg=org;
			
			OrganismQualityInfo qi=GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId);
			int skillNum=qi.CanLearnSkillNum;
			
			titleDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS054",qi.QualityName,skillNum.ToString(),string.Empty,string.Empty,string.Empty);
			
			List<SkillInfo> skillList=org.GetOrgSkillInfoList();
			
			foreach(UICheckbox uc in checkbox)
			{
				uc.gameObject.SetActive(false);
			}
			
			int index=0;
			foreach(SkillInfo sik in skillList)
			{
				checkbox[index].gameObject.SetActive(true);
				checkbox[index].transform.FindChild("skillName").GetComponent<UILabel>().text = "lv."+sik.grade+" "+sik.name+GetSkillActiveInfo(sik);
				index++;
			}
			break;

		}

	}

	private SkillInfo activeSkill;
	SkillInfo GetActiveSkill(OrganismsInfo org)
	{
		List<SkillInfo> list = org.GetOrgSkillInfoList();

		foreach(SkillInfo sik in list)
		{
			if(sik.touch_off == 2)
			{
				return sik;
			}
		}

		return null;
	}
	
	/// <summary>
	/// touch_off 1 and 2 append two different language texts after the skill name; any other value
	/// appends nothing.
	/// </summary>
	string GetSkillActiveInfo(SkillInfo skill)
	{
		if(skill.touch_off == 1)
		{
			return GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory22");
		}
		else if(skill.touch_off == 2)
		{
			return GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory21");
		}
		else
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Returns the first checked box in array order, or null when none is checked.
	/// </summary>
	UICheckbox GetChooseCheckBox()
	{
		foreach(UICheckbox uc in checkbox)
		{
			if(uc.isChecked)
			{
				return uc;
			}
		}

		return null;
	}
	
	/// <summary>
	/// Both OK and cancel end here, so OnOptionWindowCloseEvent fires after their own callback and
	/// before the window hides.
	/// </summary>
	void CloseWindow()
	{
		if(OnOptionWindowCloseEvent!=null)
		{
			OnOptionWindowCloseEvent();
		}
		
		this.HideWindow();
	}
	
	public override void ButtonEventBase(GameObject button)
	{
		base.ButtonEventBase(button);
		switch(button.name)
		{
		case "ButtonSure":

			Debug.LogError("ButtonSure");
			// In Main mode, OK passes activeSkill, which can be null, without looking at the
			// checkboxes.
			if(mySkillType == ForgetSkillType.Main)
			{
				if(OnClickOkEvent!=null)
				{
					OnClickOkEvent(activeSkill);
				}
				
				CloseWindow();
			}
			else
			{
				UICheckbox ub=GetChooseCheckBox();
				if(ub==null)
				{
					// With no checked box nothing is sent and the window stays open.
					break;
				}
				// The skill index is read from the checkbox name after its first eight characters;
				// for example, a name "checkbox3" gives 3. The names must therefore end in the
				// position used by initWindow.
				int index=int.Parse(ub.name.Substring(8));
				
				Debug.LogError("checkBox index:::::"+index);
				SkillInfo forgetSkill=chooseOrg.GetOrgSkillInfoList()[index];
				
				if(forgetSkill!=null)
				{
					Debug.LogError("forgetSkill is not null  "+forgetSkill.id+"   "+forgetSkill.name);
				}
				
				if(OnClickOkEvent!=null)
				{
					OnClickOkEvent(forgetSkill);
				}
				
				CloseWindow();
			}
			break;
		
		case "ButtonCancle":
			if(OnClickCancelEvent!=null)
			{
				OnClickCancelEvent();
			}
			
			CloseWindow();
			break;
		}
	}
}

public class PVZ_buttonEvolve : NGUI_buttonBase
{
	/// <summary>
	/// 进化是否可行
	/// </summary>
	bool isEvlAble;
	public UnityEngine.GameObject[] ico_InIco;

	#region 免费进化功能
	/// <summary>
	/// 返回进化植物信息
	/// </summary>
	OrganismsInfo orgInfo;
	MyToolInfo toolInfo;
	/// <summary>
	/// 返回佩戴图钉的进化形态信息
	/// </summary>
	OrganismsBaseInfo orgevolveEnd;
	/// <summary>
	/// Plain get/set wrappers over the fields, with no checks or side effects.
	/// </summary>
	public bool EvoEnable {
		set {
			isEvlAble=value;
		}
		get {
			return isEvlAble;
		}
	}
	public OrganismsInfo OrgInfo {
		set {
			orgInfo=value;
		}
		get {
			return orgInfo;
		}
	}
	public MyToolInfo ToolInfo {
		set {
			toolInfo=value;
		}
		get {
			return toolInfo;
		}
	}
	public OrganismsBaseInfo OrgevolveEnd {
		set {
			orgevolveEnd=value;
		}
		get {
			return orgevolveEnd;
		}
	}
	#endregion
}

public class PVZ_buttonEvolve_1 : pvz_monobase
{
	OrganismsInfo orgInfo;
	public OrganismsInfo OrgInfo {set{orgInfo=value;} get{return orgInfo;}}
	
	NGUI_windowBase win;
	public int gridnum1=-1;
	
	void OnPress(bool isDown)
	{
		// Opens the tip only when win is null; a release, or a press while win is set, hides it.
		if(isDown && win==null)
		{
			ShowTips();
		}
		else
		{
			hideTips();
		}
	}
	
	void ShowTips()
	{
		// With no organism set, nothing opens and win stays null.
		if(orgInfo==null)
		{
			return;
		}
		win=GameManager.GetInstance().NGUIManager.OpenWindow<PVZ_buttonEvolve_1Tips>("PVZ_buttonEvolve_1Tips");
		(win as PVZ_buttonEvolve_1Tips).initPanel(orgInfo);
		// The tip becomes a sibling of this button rather than its child.
		win.gameObject.transform.parent=gameObject.transform.parent;
	}
	
	void hideTips()
	{
		if(win!=null)
		{
			win.hideWindow();
		}
	}
	
}

public class PVZ_buttonEvolve_1Tips : NGUI_windowBase
{
	public UILabel name;
	public UILabel quality;
	public UILabel grade;
	public UILabel attribute;
	public UILabel exp;
	public UILabel grouth;
	public UILabel photosynthetic;

	public BigNumController hpNum;
	public BigNumController attackNum;
	public BigNumController precisionNum;
	public BigNumController missNum;
	public BigNumController speedNum;
	public BigNumController fightNum;

	public UILabel[] Skill;
	
	Vector3 beginPos;
	
	public void initPanel(OrganismsInfo org)
	{
		quality.text=GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).QualityName;
		quality.color=GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
		name.text=org.GetOrganismBaseInfo().Name;
		name.color=GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
		grade.text=org.Grade.ToString();
		fightNum.InitUI(org.Power);
		attribute.text=org.GetOrganismBaseAttributeInfo().OrganismBaseAttributeName;
		
		// Experience values are strings and are compared as text first; a value equal to the
		// minimum gives 0%. Otherwise the progress between min and max becomes a percentage
		// rounded with f0. For example, 150 between 100 and 200 gives (50/100)*100 = 50%.
		if(org.Experience==org.MinExperience)
		{
			exp.text="0%";
		}
		else
		{
			decimal normal=decimal.Parse(org.Experience);
			decimal min=decimal.Parse(org.MinExperience);
			decimal max=decimal.Parse(org.MaxExperience);
			decimal result=(normal-min)/(max-min)*100;
			exp.text=result.ToString("f0")+"%";
		}
		
		grouth.text=org.Pullulation.ToString();
		
		
		Debug.LogError("org.StateTimeInGarden:::::"+org.StateTimeInGarden);
		photosynthetic.text = CalculatePhotosysthetic(org.StateTimeInGarden);
		
		hpNum.InitUI(org.Hp,org.HpMax);
		attackNum.InitUI(org.Attack);
		precisionNum.InitUI(org.Precision);
		missNum.InitUI(org.Miss);
		speedNum.InitUI(org.Speed);

		SetSkillText(org);
	}

	/// <summary>
	/// All labels are cleared and hidden first, then one label per skill is shown as name and
	/// Lv.grade; the skill list must fit in Skill.
	/// </summary>
	void SetSkillText(OrganismsInfo org)
	{
		for(int i=0;i<Skill.Length;i++)
		{
			Skill[i].gameObject.SetActive(false);
			Skill[i].text = string.Empty;
		}

		if(org.GetOrgSkillInfoList()!=null)
		{
			for(int i=0;i<org.GetOrgSkillInfoList().Count;i++)
			{
				Skill[i].gameObject.SetActive(true);
				Skill[i].text = org.GetOrgSkillInfoList()[i].name + " Lv." + org.GetOrgSkillInfoList()[i].grade;
			}
		}
	}
	
	/// <summary>
	/// t is multiplied by 60 and then split by 3600 and 60. For example, t = 90 gives 5400, which
	/// is hour 1 and minute 30. Under an hour only minutes are shown, and a negative total uses a
	/// separate language text.
	/// </summary>
	string CalculatePhotosysthetic(int t)
	{
		int totalMinute = t * 60;
		int hour;
		int minute;
		string str;

		string cm=GameManager.GetInstance().LanguageManager.GetLanguageByName("@hunting009");
		string hCm=GameManager.GetInstance().LanguageManager.GetLanguageByName("@hunting008");
		string tb=GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS107");
		hour = totalMinute / 3600;
		minute = (totalMinute % 3600) / 60;
		if (totalMinute < 0)
			str = tb;
		else if (hour <= 0)
			str = minute + cm;
		else
			str = hour + hCm + minute + cm;
		return str;
	
	}
}
