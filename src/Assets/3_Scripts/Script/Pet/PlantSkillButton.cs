/*
 * Tells a long press on a plant's skill slot from a tap. Pressing down records the time and arms a
 * timer; Update opens a skill tip once the press has lasted longer than waitTime seconds, and
 * releasing hides it. A long press sets a flag so the click that follows the release is swallowed.
 * A plain tap switches the warehouse plant detail window to its skill tab for the organism chosen
 * there.
 */
using UnityEngine;

public  class PlantSkillButton : pvz_monobase
{
    public OrganismsInfo org;

    private PlantSkillTips plantSkillTips;

    /// <summary>
    /// Time.time at press-down; it is only taken while not armed, so a repeated press-down keeps
    /// the first timestamp.
    /// </summary>
    private float startTime;
	private bool isStart;

    private bool isLongPress;

    /// <summary>
    /// Seconds the press must last: a press-down at 10.0 s opens the tip on the first frame after
    /// 10.3 s.
    /// </summary>
    private float waitTime=0.3f;

	void  OnPress (bool isDown)
	{
	
		if(!isStart)
		{
			startTime=Time.time;
		}

        if (isDown && plantSkillTips == null)
       {
            isStart = true;
        }
        else
        {
            hideTips();
			isStart = false;
        }

    }

    void ShowTips()
    {
		Debug.LogError("::::::::::::::::::::::::::::::::执行 ShowTips");
		if (org != null)
		{
           // The parent's name picks the skill index: firstSkill 0, secondSkill 1, thirdSkill 2,
           // fouthSkill 3; any other name opens nothing. The organism's skill list must have an
           // entry at that index.
           if (this.gameObject.transform.parent.name == "firstSkill")
			{
                plantSkillTips = GameManager.GetInstance().NGUIManager.OpenWindow<PlantSkillTips>("PlantSkillTips");

                plantSkillTips.InitPanel(org.GetOrgSkillInfoList()[0]);
                plantSkillTips.gameObject.transform.parent = this.gameObject.transform.parent;
            }
            if (this.gameObject.transform.parent.name == "secondSkill")
            {
                plantSkillTips = GameManager.GetInstance().NGUIManager.OpenWindow<PlantSkillTips>("PlantSkillTips");

                plantSkillTips.InitPanel(org.GetOrgSkillInfoList()[1]);
                plantSkillTips.gameObject.transform.parent = this.gameObject.transform.parent;
            }
            if (this.gameObject.transform.parent.name == "thirdSkill")
            {
                plantSkillTips = GameManager.GetInstance().NGUIManager.OpenWindow<PlantSkillTips>("PlantSkillTips");

                plantSkillTips.InitPanel(org.GetOrgSkillInfoList()[2]);
              
                plantSkillTips.gameObject.transform.parent = this.gameObject.transform.parent;
            }
            if (this.gameObject.transform.parent.name =="fouthSkill")
            {
                plantSkillTips = GameManager.GetInstance().NGUIManager.OpenWindow<PlantSkillTips>("PlantSkillTips");

                plantSkillTips.InitPanel(org.GetOrgSkillInfoList()[3]);
                plantSkillTips.gameObject.transform.parent = this.gameObject.transform.parent;

            }
					
		}
		else
		{
			Debug.LogError("org is null");
		}
    }
	
	void Update()
	{
		// The null check stops a second tip opening on every frame while the first is still
		// referenced.
		if(Time.time>startTime+waitTime&&isStart&&plantSkillTips==null)
		{
			Debug.LogError(":::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::ShowTips");
			ShowTips();
            isLongPress = true;
		}
	}

    /// <summary>
    /// Runs after release; a long press only clears the flag here, so the tab switch happens for
    /// taps alone.
    /// </summary>
    void OnClick()
    {
        if (isLongPress)
        {
            isLongPress = false;
            return;
        }
        WareHouseWinContol contr = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
        contr.plantDetailWin.orgDetailContent.SetActive(false);
        contr.plantDetailWin.orgAttributeContent.SetActive(false);
        contr.plantDetailWin.skillDevelopContent.SetActive(true);
        contr.plantDetailWin.plantDetailTagContent.changeTapPage(contr.plantDetailWin.plantDetailTagContent.tapButtonList[(int)PlantDetailTab.Skill_Class]);


        // The develop view is filled from the warehouse controller's chosen organism, not from
        // org.
        contr.plantDetailWin.InitOrgDevelop(contr.orgtoolButton.chooseOrg);
    }

    void hideTips()
    {
        if (plantSkillTips!=null)
        {
            plantSkillTips.HideWindow(true);
        }
    }
}
