/*
 * Shows the result of changing an organism in one of three layouts: a stat comparison after an
 * improvement, strengthening or synthesis, a plain titled message, or a newly learned skill. Each
 * init method first hides both top-level panels through DisabelAllPanel, then enables and fills
 * the one it needs. Stat rows are BigNumController instances, each fed three strings: the old
 * value, the value to compare with, and an increment. Pressing ButtonSure runs OnClickOkEvent,
 * plays a sound, then runs OnOptionWindowCloseEvent and hides the window. OnOverAnimation fires
 * after the base class reports its closing animation complete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Callers assign the Action fields before the user can press a button; every one is optional and
/// is checked for null before it is called.
/// </summary>
public class PlantInfoChangeWin :NGUI_windowBase
{
    #region 

    public Transform buttonSure;

    public UILabel hp;

    public UILabel attack;

    public UILabel hit;

    public UILabel avoid;

    public UILabel speed;

    /// <summary>
    /// ico always shows the organism before the change; newIco shows the resulting organism in the
    /// improve case and the tool used in the strengthen and skill cases.
    /// </summary>
    public UITexture ico;
    public UITexture newIco;

    public UILabel titleName;

    public UILabel quality;


    /// <summary>
    /// Set to sprite names built as "quality_" plus a quality id, and shown only in the improve
    /// case when the caller asks for them.
    /// </summary>
    public UISprite qualityOld;
    public UISprite qualityNew;

    /// <summary>
    /// Growth value before and after, shown only in the improve case when the caller asks for it.
    /// </summary>
    public UILabel grouthOld;
    public UILabel grouthNew;

    //新的,总面板版
    public GameObject infoChangePanel;
    public GameObject labelDesPanel;
    public GameObject datalaelPanel;

    public UITexture icoLable;
    public UILabel contentDesLabel;
    public UILabel skillName;
    public UILabel skillDes;

    /// <summary>
    /// Container of the stat rows: initWindow shows it, and the skill overload of initWindowLabel
    /// hides it.
    /// </summary>
    public GameObject dataRoot;


    public Action OnClickOkEvent = null;
    public Action OnClickCancelEvent = null;
    public Action OnOptionWindowCloseEvent = null;

    public Action OnOverAnimation = null;

    /// <summary>
    /// Row captions; the strengthen case writes its single caption into hpLabel whichever stat the
    /// tool raised.
    /// </summary>
    public UILabel hpLabel;

    public UILabel attackLabel;

    public UILabel hitLabel;

    public UILabel avoidLabel;

    public UILabel speedLabel;

    /// <summary>
    /// In the strengthen case only HpNum is filled, reused as the row for whichever stat changed.
    /// </summary>
    public BigNumController AttackNum = null;
    public BigNumController HpNum = null;
    public BigNumController MissNum = null;
    public BigNumController PreciNum = null;
    public BigNumController SpeedNum = null;

    #endregion

    /// <summary>
    /// Base completion runs first, then the optional callback.
    /// </summary>
    public override void OnOverAnimComplete()
    {
        base.OnOverAnimComplete();
        if (OnOverAnimation != null)
        {
            OnOverAnimation();
        }

    }

    /// <summary>
    /// Fills the comparison layout. newOrg is cast with as to the data type that orgClassType
    /// names, so an object of another type becomes null and the first member read throws. titleDes,
    /// isShowQualitySprite and isShowGrouthLabel are read only in the improve case, and useTool
    /// only in the strengthen and synthesis cases. There is no default branch: any other
    /// orgClassType leaves the panel shown with whatever it held before.
    /// </summary>
    public void initWindow(OrganismsInfo oldOrg,object newOrg,GetBackOrgType orgClassType, string titleDes, bool isShowQualitySprite, bool isShowGrouthLabel,MyToolInfo useTool)
    {
        DisabelAllPanel();
        infoChangePanel.SetActive(true);
        dataRoot.SetActive(true);

        switch (orgClassType)
        { 

            // Each row gets the old value, the new value and an empty increment, so it shows a
            // plain before-and-after.
            case GetBackOrgType.improveChangeOrganismNetData:
            ImproveChangeOrganismNetData newImp = newOrg as ImproveChangeOrganismNetData;

                HpNum.InitUI(new string[]{oldOrg.HpMax,newImp.org.hp_max,string.Empty});
                AttackNum.InitUI(new string[]{oldOrg.Attack,newImp.org.attack,string.Empty});
                PreciNum.InitUI(new string[]{oldOrg.Precision,newImp.org.precision,string.Empty});
                MissNum.InitUI(new string[]{oldOrg.Miss,newImp.org.miss,string.Empty});
                SpeedNum.InitUI(new string[]{oldOrg.Speed,newImp.org.speed,string.Empty});

                // The old icon comes from the old pid and the new icon from the new organism's
                // pid, so the pictures differ when the improvement changes the organism.
                ico.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(oldOrg.Pid);
                newIco.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(newImp.org.pid);

                titleName.text = titleDes;

                if (isShowQualitySprite)
                {
                    qualityOld.gameObject.SetActive(true);
                    qualityNew.gameObject.SetActive(true);
                    qualityOld.spriteName = "quality_" + oldOrg.QualityId;
                    qualityNew.spriteName = "quality_" + newImp.org.quality_id;
                }
                if (!isShowQualitySprite)
                {

                    qualityOld.gameObject.SetActive(false);
                    qualityNew.gameObject.SetActive(false);
                }

                if (isShowGrouthLabel)
                {
                    grouthOld.gameObject.SetActive(true);
                    grouthNew.gameObject.SetActive(true);
                    grouthOld.text = oldOrg.Pullulation.ToString();
                    grouthNew.text = newImp.org.pullulation.ToString();

                }

                if (!isShowGrouthLabel)
                {
                    grouthOld.gameObject.SetActive(false);
                    grouthNew.gameObject.SetActive(false);
                }

                break;

            // InitPanel blanks every caption and row first, so only the one row filled below shows
            // anything. The tool's ToolType picks the stat; both first entries are the old value
            // and the third is new minus old as decimals, for example an attack of "120" going to
            // "150" gives "30". A ToolType outside 27 to 31 leaves every row empty and the title
            // unchanged.
            case GetBackOrgType.strengthenOrgNetData:



                StrengthenOrgNetData str = newOrg as StrengthenOrgNetData;
                InitPanel();

                ico.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(oldOrg.Pid);
                newIco.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(useTool.ToolId);
                //血量
                if (useTool.GetToolInfo().ToolType == 29)
                {
                    string differenceHpValue = (decimal.Parse(str.hp) - decimal.Parse(oldOrg.HpMax)).ToString();
                    hpLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window144");
                    HpNum.InitUI(new string[3] { oldOrg.HpMax, oldOrg.HpMax, differenceHpValue });
                   

                    titleName.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window139", oldOrg.GetOrganismBaseInfo().Name, string.Empty, string.Empty, string.Empty, string.Empty);
                
                }

                //攻击力
                if (useTool.GetToolInfo().ToolType == 27)
                {
                    string differenceHpValue = (decimal.Parse(str.attack) - decimal.Parse(oldOrg.Attack)).ToString();
                    hpLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window146");
                    HpNum.InitUI(new string[3] { oldOrg.Attack, oldOrg.Attack, differenceHpValue });
                  
                    titleName.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window141", oldOrg.GetOrganismBaseInfo().Name, string.Empty, string.Empty, string.Empty, string.Empty);
                  
                }

                //回避
                if (useTool.GetToolInfo().ToolType == 28)
                {
                    string differenceHpValue = (decimal.Parse(str.precision) - decimal.Parse(oldOrg.Precision)).ToString();
                    hpLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window145");
                    HpNum.InitUI(new string[3] { oldOrg.Precision, oldOrg.Precision, differenceHpValue });
                  
                    titleName.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window140", oldOrg.GetOrganismBaseInfo().Name, string.Empty, string.Empty, string.Empty, string.Empty);
                 
                }

                //击中
                if (useTool.GetToolInfo().ToolType == 30)
                {
                    string differenceHpValue = (decimal.Parse(str.miss) - decimal.Parse(oldOrg.Miss)).ToString();
                    hpLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window147");
                    HpNum.InitUI(new string[3] {oldOrg.Miss, oldOrg.Miss, differenceHpValue });
                    
                    titleName.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window142", oldOrg.GetOrganismBaseInfo().Name, string.Empty, string.Empty, string.Empty, string.Empty);
                   
                }

                //敏捷
                if (useTool.GetToolInfo().ToolType == 31)
                {
                    string differenceHpValue = (decimal.Parse(str.speed) - decimal.Parse(oldOrg.Speed)).ToString();
                    hpLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window148");
                    HpNum.InitUI(new string[3] {oldOrg.Speed, oldOrg.Speed, differenceHpValue });
                
                    // This title key gets no organism name, unlike the other four stats.
                    titleName.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window143");
                   
                }


                break;

            // Both icons show the old organism. Every row gets the old value twice; only the row
            // matching the tool's ToolType (11 hp, 12 attack, 13 miss, 14 precision, 15 speed)
            // also gets new minus old as its increment, and the others get an empty one. With
            // ToolType 12, old attack "80" and new "95", the attack row gets increment "15" and
            // the remaining four rows get none.
            case GetBackOrgType.synthesisOrgNetData:

                SynthesisOrgNetData newOrgData = newOrg as SynthesisOrgNetData;

                ico.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(oldOrg.Pid);
                newIco.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(oldOrg.Pid);
                titleName.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window050", oldOrg.GetOrganismBaseInfo().Name, string.Empty, string.Empty, string.Empty, string.Empty);

                if (useTool.GetToolInfo().ToolType == 11)
                {

                    HpNum.InitUI(new string[3] {oldOrg.HpMax, oldOrg.HpMax, (decimal.Parse(newOrgData.hp) - decimal.Parse(oldOrg.HpMax)).ToString()});
                }

                else
                {
                    HpNum.InitUI(new string[3] { oldOrg.HpMax, oldOrg.HpMax, string.Empty });
                }

                if (useTool.GetToolInfo().ToolType == 12)
                {

                    AttackNum.InitUI(new string[3] { oldOrg.Attack, oldOrg.Attack, (decimal.Parse(newOrgData.attack) - decimal.Parse(oldOrg.Attack)).ToString() });
                }
                else
                {
                    AttackNum.InitUI(new string[3] { oldOrg.Attack, oldOrg.Attack, string.Empty });
                }
                if (useTool.GetToolInfo().ToolType == 13)
                {
                    MissNum.InitUI(new string[3] { oldOrg.Miss, oldOrg.Miss, (decimal.Parse(newOrgData.miss) - decimal.Parse(oldOrg.Miss)).ToString() });
                }
                else
                {
                    MissNum.InitUI(new string[3] { oldOrg.Miss, oldOrg.Miss, string.Empty });
                }
                if (useTool.GetToolInfo().ToolType == 14)
                {
                    PreciNum.InitUI(new string[3] { oldOrg.Precision, oldOrg.Precision, (decimal.Parse(newOrgData.precision) - decimal.Parse(oldOrg.Precision)).ToString() });
                }
                else
                {
                    PreciNum.InitUI(new string[3] { oldOrg.Precision, oldOrg.Precision, string.Empty });
                }
                if (useTool.GetToolInfo().ToolType == 15)
                {
                    SpeedNum.InitUI(new string[3] {oldOrg.Speed, oldOrg.Speed, (decimal.Parse(newOrgData.speed) - decimal.Parse(oldOrg.Speed)).ToString() });
                }
                else
                {
                    SpeedNum.InitUI(new string[3] { oldOrg.Speed, oldOrg.Speed, string.Empty });
                }
                

                break;

        
        }

    }

    /// <summary>
    /// Text-only layout: organism icon, title and body text; the comparison panel stays hidden.
    /// </summary>
    public void initWindowLabel(OrganismsInfo org, string titleDes, string contentDes)
    {
        DisabelAllPanel();
        labelDesPanel.SetActive(true);
        icoLable.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(org.Pid);
        titleName.text = titleDes;
       contentDesLabel.text = contentDes;

    }
    /// <summary>
    /// Skill-learning layout: reuses the comparison panel but hides the stat rows and shows
    /// datalaelPanel, with the tool icon beside the organism. Only the improve type fills the skill
    /// labels; any other type leaves them as they were.
    /// </summary>
    public void initWindowLabel(OrganismsInfo oldOrg,GetBackOrgType orgClassType,object newOrg ,MyToolInfo skillInfo,string titleString)
    {
        DisabelAllPanel();
        infoChangePanel.SetActive(true);
        dataRoot.gameObject.SetActive(false);
        datalaelPanel.gameObject.SetActive(true);
        titleName.text = titleString;
        ico.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(oldOrg.Pid);
        newIco.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(skillInfo.ToolId);

        switch (orgClassType)
        { 

            case GetBackOrgType.improveChangeOrganismNetData:
                ImproveChangeOrganismNetData newImpOrg = newOrg as ImproveChangeOrganismNetData;

                List<int> newOrgSkillList = newImpOrg.org.skills;
                List<SkillInfo> oldOrgSkillList = oldOrg.GetOrgSkillInfoList();

                Debug.LogError("oldOrgSkillList.Count::::::::"+oldOrgSkillList.Count);
                Debug.LogError("newOrgSkillList.Count::::::"+newOrgSkillList.Count);

                // Gathers the old skill ids, then takes the first id in the new list that is not
                // among them. Old [3, 8] and new [3, 8, 12] give 12. If every new id already
                // exists, newSkillNum stays -1 and that is what is looked up.
                List<int> oldSkillListNum = new List<int>();

                int newSkillNum = -1;

                foreach (var skillItem in oldOrgSkillList)
                {
                    oldSkillListNum.Add(skillItem.id);
                }

                foreach (var skillItem in newOrgSkillList)
                {
                    if (!oldSkillListNum.Contains(skillItem))
                    {
                        newSkillNum = skillItem;
                        break;
                    }
                }
                
                SkillInfo newSkill = GameManager.GetInstance().OrganismManager.GetOrganismSkillById(newSkillNum);

                 // The name and description of the skill found above feed the two skill labels.
                 skillName.text= GameManager.GetInstance().LanguageManager.GetLanguageByName("@window029",oldOrg.GetOrganismBaseInfo().Name,newSkill.name
                                                                                             ,string.Empty,string.Empty,string.Empty);
                skillDes.text = newSkill.describe;



                //把技能传进去
                StenthFactoryWinContr contr = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
                StrenthFactoryWin tempWin = contr.strenthFactoryWin;
                if (tempWin != null)
                {
                    tempWin.learnSkill = newSkill;
                }
                else
                {
                    Debug.LogError("strenWin is null");
                }
                break;
        
        }
       



    }

    /// <summary>
    /// Joins the ids, each preceded by three spaces: [4, 9] gives "   4   9", and an empty list
    /// gives an empty string.
    /// </summary>
    string GetSkillListString(List<int> skillList)
    {
        string skillString = string.Empty;
        foreach (var item in skillList)
        {
            skillString += "   " + item.ToString();
        }
        return skillString;
    }

    public void InitStrenthPanel(OrganismsInfo org, MyToolInfo tool)
    {
      
    }


    /// <summary>
    /// Blanks every caption and resets every row, so a later InitUI on one row leaves the other
    /// four empty.
    /// </summary>
    public void InitPanel()
    {
        hpLabel.text = string.Empty;
        attackLabel.text = string.Empty;
        hitLabel.text = string.Empty;
        avoidLabel.text = string.Empty;
        speedLabel.text = string.Empty;

        AttackNum.InitLabel();
        HpNum.InitLabel();
        MissNum.InitLabel();
        PreciNum.InitLabel();
        SpeedNum.InitLabel();
    }

    /// <summary>
    /// The close callback runs before the window is hidden.
    /// </summary>
    void CloseWindow()
    {
        if (OnOptionWindowCloseEvent != null)
        {
            OnOptionWindowCloseEvent();
        }
        HideWindow(true);
    }

    /// <summary>
    /// Dispatches on the clicked GameObject's name. For ButtonSure the OK callback runs before the
    /// sound and the close; ButtonShare only plays the sound.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);

        switch (button.name)
        { 

            case "ButtonSure":
                if (OnClickOkEvent != null)
                {
                    OnClickOkEvent();
                }
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        CloseWindow();
                break;

            case "ButtonShare":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                break;
        
        }

    
    }

    /// <summary>
    /// 关闭所有面板。
    /// </summary>
    void DisabelAllPanel()
    {
        // Only these two layouts are hidden here; dataRoot and datalaelPanel keep their active
        // state.
        infoChangePanel.SetActive(false);
        labelDesPanel.SetActive(false);
    }

}
