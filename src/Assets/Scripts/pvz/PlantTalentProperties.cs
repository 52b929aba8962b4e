/*
 * Drives the panel of nine talent properties for the plant currently selected in the talent
 * window. SetAllInfos fills the properties in a fixed order, revealing each one only while the
 * previous returned a nonzero level, then rebuilds the plant model. buttonEventBase maps a plus
 * button to its talent id and finds the next level's TalentInfo. It then either sends the upgrade
 * request or, when the warehouse lacks the stones, opens the gem guide window. Holding a press on
 * the panel shows the soul-level tooltip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 魂力Lv界面十大属性控制类
/// </summary>
public class PlantTalentProperties : pvz_monobase 
{
	#region unity inspector parameter
	public GameObject plantAnimHook;
	public PlantTalentProperty mengGong;
	public PlantTalentProperty qiangZhuang;
	public PlantTalentProperty JiZhong;
	public PlantTalentProperty HuanYin;
	public PlantTalentProperty JiFeng;
	public PlantTalentProperty GuangDun;
	public PlantTalentProperty PoJi;
	public PlantTalentProperty DuWu;
	public PlantTalentProperty JingHua;
	
	public Transform mengGongRoot;
	public Transform qiangZhongRoot;
	public Transform JiZhongRoot;
	public Transform HuanYinRoot;
	public Transform JiFengRoot;
	public Transform GuangDunRoot;
	public Transform PoJiRoot;
	public Transform DuWuRoot;
	public Transform JingHuaRoot;
	#endregion
	
	#region member variable
	[HideInInspector]
	public string[] typeVsId = new string[9]{"talent_1", "talent_2", "talent_3", "talent_4", "talent_5", "talent_6", "talent_7", "talent_8", "talent_9"};
	
	private PlantTalentToolTip toolTip;
	/// <summary>
	/// Only its TalentId is written, by GetTalentInfoForplus, in the form type_level.
	/// </summary>
	public TalentInfo curtalentInfo = new TalentInfo ();
	/// <summary>
	/// Next-level info for the talent last looked up by GetTalentInfoForplus. It keeps its previous
	/// value when no level entry matches.
	/// </summary>
	public TalentInfo talentInfo;
	
	
	[HideInInspector]
	private TalentWindowControl talentWinControl;
	#endregion
	
	public void buttonEventBase (string gameObjName)
	{//点击+号进行天赋等级提升
		
		string type = string.Empty;
		
		// The control is looked up once and cached for later presses.
		if (talentWinControl == null) {
			
			talentWinControl = GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl> () as TalentWindowControl;
		}
		
		TalentWindow view = talentWinControl.talentWindow;
		// Recorded on the control before the button is identified, so it is written even when the
		// name matches no plus button and the method returns.
		talentWinControl.upgradePrePlantSoulLv = talentWinControl.currentPlant.SoulTalent.soul;
		if(gameObjName == "Btnduwu+") {
			
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			type = "talent_8";
			
		} else if(gameObjName == "Btnguangdun+") {			
			
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			type = "talent_6";
			
		} else if(gameObjName == "Btnhuanying+") {			
			
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			type = "talent_4";
			
		} else if(gameObjName == "Btnjifeng+") {			
			
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			type = "talent_5";
			
		} else if(gameObjName == "BtnJinHua+") {			
			
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			type = "talent_9";
			
		} else if(gameObjName == "Btnjizhong+") {			
			
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			type = "talent_3";
			
		} else if(gameObjName == "Btnmenggong+") {			
			
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			type = "talent_1";
			
		} else if(gameObjName == "Btnpoji+") {			
			
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			type = "talent_7";
			
		} else if(gameObjName == "Btnqiangzhong+") {			
			
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			type = "talent_2";
			
		} else {
			
			return;
		}
		// Fills the talentInfo field with the next level, e.g. talent_8 at level 3 looks up
		// talent_8_4.
		GetTalentInfoForplus (type);
		// When the stone is missing from the warehouse or short of NeedStoneAmount, the guide
		// window opens for that talent's stone and no request is sent.
		if (!IsUpgradeTalent (talentInfo)) {
			
			GemGuideWindow compoundWin = GameManager.GetInstance().NGUIManager.OpenWindow<GemGuideWindow>("GetGemGuideWindow");
			compoundWin.InitUI(talentInfo);		
			return;
		}
		if (talentInfo != null) {
			
			// Marks the view's pending action as a talent upgrade before the request whose success
			// and fail callbacks go to the same view.
			view.currentBtnType = TalentWinBtnType.UpGradeTalent;
			GameManager.GetInstance().OrganismManager.UpGradeTalent (talentWinControl.currentPlant.Id, type, talentInfo.NeedStoneId, talentInfo.NeedStoneAmount, view.OnLoadingSuccessEvent, view.OnLoadingFailEvent);
			
		} else {
			
			Debug.LogError("当前+号对应的天赋信息为空");
		}
	}
	
	/// <summary>
	/// True only when the warehouse holds at least NeedStoneAmount of NeedStoneId. No warehouse
	/// entry counts as false.
	/// </summary>
	private bool IsUpgradeTalent(TalentInfo tInfo)
	{
		MyToolInfo myToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse (tInfo.NeedStoneId);
		if (myToolInfo == null) {
			return false;
		}
		if (myToolInfo.ToolAmount >= tInfo.NeedStoneAmount) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Gets the talent info forplus. 用于为＋号按钮找到对应的下一级天赋
	/// </summary>
	/// <returns>The talent info forplus.</returns>
	/// <param name="typeId">Type identifier.</param>
	public TalentInfo GetTalentInfoForplus (string typeId)
	{
		string type = typeId;
		if (talentWinControl == null) {			
			talentWinControl = GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl> () as TalentWindowControl;
		}
		// Scans the plant's talent levels for the matching id. The found level plus one names the
		// next TalentInfo, and curtalentInfo gets the current level's id.
		List<SoulTalentInfo.TalentLevel> Talentlistlevel = talentWinControl.currentPlant.SoulTalent.talentLevels;
		foreach (SoulTalentInfo.TalentLevel tl in Talentlistlevel) {			
			string temp = tl.id;
			if (temp == type) {				
				talentInfo = GameManager.GetInstance ().SoulTalentManager.GetTalentInfoById (type + "_" + (tl.level + 1).ToString ());
				curtalentInfo.TalentId = type + "_" + tl.level;				
				break;
			}
		}		
		return talentInfo;
	}
	
	/// <summary>
	/// Each root is shown before its SetInfo runs, and the nesting stops at the first property
	/// returning 0. failPos is the index of the first root to hide. With mengGong at 3 and
	/// qiangZhuang at 0, failPos is 2: roots 2 to 8 (JiZhong onward) are hidden while qiangZhuang
	/// stays visible at level 0. When all nine return nonzero, failPos is 9 and nothing is hidden.
	/// </summary>
	public void SetAllInfos(OrganismsInfo org)
	{
		int curret = 0;
		int failPos = 0;
		
		mengGongRoot.gameObject.SetActive(true);
		curret = mengGong.SetInfo(PropType.MengGong);
		if(curret == 0)
		{
			failPos = 1;
		}
		else
		{
			qiangZhongRoot.gameObject.SetActive(true);
			curret = qiangZhuang.SetInfo(PropType.QiangZhuang);
			if(curret == 0)
			{
				failPos = 2;
			}
			else
			{
				JiZhongRoot.gameObject.SetActive(true);
				curret = JiZhong.SetInfo(PropType.JiZhong);
				if(curret == 0)
				{
					failPos = 3;
				}
				else
				{
					HuanYinRoot.gameObject.SetActive(true);
					curret = HuanYin.SetInfo(PropType.HuanYin);
					if(curret == 0)
					{
						failPos = 4;
					}
					else
					{
						JiFengRoot.gameObject.SetActive(true);
						curret = JiFeng.SetInfo(PropType.JiFeng);
						if(curret == 0)
						{
							failPos = 5;
						}
						else
						{
							GuangDunRoot.gameObject.SetActive(true);
							curret = GuangDun.SetInfo(PropType.GuangDun);
							if(curret == 0)
							{
								failPos = 6;
							}
							else
							{
								PoJiRoot.gameObject.SetActive(true);
								curret = PoJi.SetInfo(PropType.PoJi);
								if(curret == 0)
								{
									failPos = 7;
								}
								else
								{
									DuWuRoot.gameObject.SetActive(true);
									curret = DuWu.SetInfo(PropType.DuWu);	
									if(curret == 0)
									{
										failPos = 8;
									}
									else
									{
										JingHuaRoot.gameObject.SetActive(true);
										curret = JingHua.SetInfo(PropType.JingHua);
										failPos = 9;
									}
								}
							}
						}
					}
				}
			}
		}
		
		if(failPos >= 1)
		{
			Transform[] array = new Transform[9]{mengGongRoot, qiangZhongRoot, JiZhongRoot, HuanYinRoot,
				JiFengRoot, GuangDunRoot, PoJiRoot, DuWuRoot, JingHuaRoot};
			for(int i = failPos; i < array.Length; i++)
			{
				array[i].gameObject.SetActive(false);
			}
		}
		SetAnim(org);
	}
	
	/// <summary>
	/// Destroys any earlier models under the hook and loads the plant's model by ImageId. The model
	/// is placed at z -50 and unit scale, marked as an icon, and given the quality effect for this
	/// organism.
	/// </summary>
	private void SetAnim(OrganismsInfo org)
	{
		foreach(Transform child in plantAnimHook.transform)
		{
			Destroy(child.gameObject);
		}
		GameObject plant = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgImageId(org.GetOrganismBaseInfo().ImageId);
		plant.transform.parent = plantAnimHook.transform;
		plant.transform.localPosition = new Vector3(0, 0, -50);
		plant.transform.localScale = new Vector3(1, 1, 1);
		plant.GetComponent<PVZ_organisms_ctrl>().isIco = true;
		GameManager.GetInstance().BattleManager.CreateQualityEffect(plant, org);
	}
	
	/// <summary>
	/// A press opens the soul tooltip only while no tooltip reference is held, and a release hides
	/// the held one.
	/// </summary>
	void OnPress(bool show)
	{
		if(show)
		{
			if(toolTip == null)
			{               
				toolTip = GameManager.GetInstance().NGUIManager.OpenWindow<PlantTalentToolTip>("TalentPlantInfoTip");
				toolTip.initPanel(this.gameObject);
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
