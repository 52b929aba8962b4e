/*
 * Shows one organism from the warehouse in three switchable tabs (detail with model and soul
 * effects, attributes, skill upgrades) next to a right-hand summary panel, and runs quality,
 * growth, skill-upgrade and sell requests for it. The window reads and writes shared state on the
 * warehouse control, mainly the chosen organism, the organism list, the remind flag and the
 * pending quality tool. Clicks arrive by GameObject name in ButtonEventBase. Each server success
 * callback updates the warehouse copy and the chosen organism, then calls RefreshInfo, which
 * rebuilds every tab whether or not it is visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlantDetailWin : NGUI_windowBase
{
    /// <summary>
    /// Records which of the two warehouse actions started the pending request, because quality and
    /// growth requests share OnLoadingSuccessEvent and OnLoadingFailEvent.
    /// </summary>
    public enum WareHouseButtonType
    {
        AddQuality,
        AddGrouth
    }

    /// <summary>
    /// Two grid markers; ShowOrgGrid turns on the first for GridNum 1 and both for GridNum 2.
    /// </summary>
    public GameObject[] gridObj = new GameObject[2];
    /// <summary>
    /// Parent transform that the loaded organism model is attached to in initOrgDetail.
    /// </summary>
    public GameObject lastObj;
    /// <summary>
    /// The organism model currently on display; it is destroyed and replaced on each initOrgDetail
    /// call.
    /// </summary>
    public GameObject obj;
    public GameObject talentBall;
    public Transform talentSoul_trans;
    /// <summary>
    /// Filled from the warehouse control's tool button in init, and used only for the first render.
    /// </summary>
    private OrganismsInfo orgDetail;
    public UISprite qualityLabel;
    /// <summary>
    /// Soul level whose effects are currently shown; ShowSoulBall compares against it to skip
    /// rebuilding effects when the level has not changed.
    /// </summary>
    public int currentSoulBallLv;
    public UITexture org_ico;
    public UILabel orgname;
    public UILabel orgGrade;
    public UISlider expUISlider;
    public UILabel exppercent;
    public UILabel fightpower;
    public BigNumController fightPowerBigNum;
    public UISprite qualityRight;
    public UILabel grouth;
    public UILabel output;
    public UILabel starGrade;
    public GameObject[] skillInfoList;
    public GameObject orgDetailContent;
    public GameObject orgAttributeContent;
    public GameObject skillDevelopContent;
    public GameObject[] skillDeveloplist;
    public NGUI_TapContentBase plantDetailTagContent;
    public PlantDetailGeniusButton geniusButton;
    public PlantDetailSoulButton soulButton;
    public GridButton gridButton;
    public UILabel Geniuslabel;
    public UILabel SoulLabel;
    public PlantQualityButton rightQualityButton;
    public PlantQualityButton leftQualityButton;
    public PlantGrouthButton grouthButton;
    public PlantSkillButton[] skillIcoButton;
    public SkillDevelopButton[] skillDevelopButton;
    /// <summary>
    /// Shared warehouse control through which this window reads the chosen organism, the organism
    /// list and the remind flag, and stores the quality tool that a pending request will consume.
    /// </summary>
    private WareHouseWinContol whWinControl;
    /// <summary>
    /// Soul and talent effect instances owned by this window; ShowSoulBall destroys the old
    /// instance before it creates a replacement.
    /// </summary>
    private GameObject soulBall;
    private GameObject talentEffect;

    /// <summary>
    /// Set by AddQualityHandle or AddGrouthHandle before their request is sent, so the shared
    /// success handler picks the matching branch.
    /// </summary>
    public WareHouseButtonType chooseWHButton = WareHouseButtonType.AddQuality;

    /// <summary>
    /// Takes the organism from the warehouse control if there is one, builds the detail tab and
    /// right panel for it, and opens on the detail tab with the other two tabs hidden.
    /// </summary>
    protected override void init()
    {
        whWinControl = (object) GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
        if (whWinControl != null)
        {
            orgDetail = whWinControl.orgtoolButton.orgInfo;
        }
        initOrgDetail(orgDetail);
        InitRight(orgDetail);
        orgDetailContent.SetActive(true);
        orgAttributeContent.SetActive(false);
        skillDevelopContent.SetActive(false);
        // Fixed window placement; the z of 5000 is set together with the x and y offsets.
        this.gameObject.transform.localPosition = new Vector3(314f, -235f, 5000f);
    }

    /// <summary>
    /// Replaces the previous model with a freshly loaded one for this organism, marks it as an
    /// icon, adds the quality effect, and parents it under lastObj at a fixed offset and 1.1 scale.
    /// The quality, genius and soul buttons all receive the same organism so their own clicks act
    /// on it.
    /// </summary>
    public void initOrgDetail(OrganismsInfo org)
    {
        // The old model must go first, otherwise each refresh would leave another model under
        // lastObj.
        UnityEngine.Object.Destroy(this.obj);
        this.ShowOrgGrid(org);
        this.obj = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgImageId(org.GetOrganismBaseInfo().ImageId);
        this.obj.GetComponent<PVZ_organisms_ctrl>().isIco = true;
        GameManager.GetInstance().BattleManager.CreateQualityEffect(this.obj, org);
        this.obj.transform.parent = this.lastObj.transform;
        this.obj.transform.localPosition = new Vector3(0f, -115f, -50f);
        this.obj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        this.leftQualityButton.org = org;
        this.qualityLabel.spriteName = "quality_" + org.QualityId;
        this.geniusButton.org = org;
        this.soulButton.org = org;
        // Soul effects are only rebuilt for a soul level of 0 or more; a negative level leaves the
        // previous effects and labels as they were.
        if (org.GetSoulLevel() >= 0)
        {
            this.ShowSoulBall(org.GetSoulLevel().ToString());
        }
    }

    /// <summary>
    /// Delegates the whole attribute tab to the PlantAttibuteInit component on that content object.
    /// </summary>
    public void InitOrgAttibute(OrganismsInfo org)
    {
        orgAttributeContent.GetComponent<PlantAttibuteInit>().Init(org);
    }

    /// <summary>
    /// Rebuilds the skill-development slots in three passes: reset every slot to locked and empty,
    /// open as many slots as the quality's CanLearnSkillNum with an empty learnable icon, then fill
    /// one slot per known skill. Example: a quality allowing 3 skills on an organism with 2 skills
    /// gives two filled slots, one empty slot whose NoIco click leads to LearSkill, and the rest
    /// locked.
    /// </summary>
    public void InitOrgDevelop(OrganismsInfo org)
    {
        Debug.LogError("The Pre:::; org.GetOrgSkillInfoList().Count" + org.GetOrgSkillInfoList().Count);
        // Every upgrade button gets the organism so a click on any slot refers to it.
        foreach (SkillDevelopButton button in this.skillDevelopButton)
        {
            button.org = org;
        }
        for (int j = 0; j < this.skillDeveloplist.Length; j++)
        {
            this.skillDeveloplist[j].transform.FindChild("SillP/lock").gameObject.SetActive(true);
        }
        this.DisablSillDev();
        // With no quality record the slots stay in the fully locked state left by DisablSillDev.
        if (GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId) == null)
        {
            Debug.LogError("无品质信息");
        }
        else
        {
            for (int k = 0; k < GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).CanLearnSkillNum; k++)
            {
                this.skillDeveloplist[k].transform.FindChild("SillP/NoIco").gameObject.SetActive(true);
                this.skillDeveloplist[k].transform.FindChild("SillP/lock").gameObject.SetActive(false);
            }
            // Skills are only drawn when the list exists and holds at most four entries, the
            // number of slots DevelopSkill tells apart; a longer list leaves the slots showing
            // only their open or locked state.
            if ((org.GetOrgSkillInfoList() != null) && (org.GetOrgSkillInfoList().Count <= 4))
            {
                Debug.LogError("org.GetOrgSkillInfoList().Count" + org.GetOrgSkillInfoList().Count);
                for (int i = 0; i < org.GetOrgSkillInfoList().Count; i++)
                {
                    this.skillDeveloplist[i].transform.FindChild("SillP/lock").gameObject.SetActive(false);
                    this.skillDeveloplist[i].transform.FindChild("SillP/NoIco").gameObject.SetActive(false);
                    this.skillDeveloplist[i].transform.FindChild("SillP/name").gameObject.SetActive(true);
                    this.skillDeveloplist[i].transform.FindChild("SillP/name").gameObject.GetComponent<UILabel>().text = org.GetOrgSkillInfoList()[i].name;
                    this.skillDeveloplist[i].transform.FindChild("SillP/grade").gameObject.SetActive(true);
                    this.skillDeveloplist[i].transform.FindChild("SillP/grade").GetComponent<UILabel>().text = "lv." + org.GetOrgSkillInfoList()[i].grade;
                    this.skillDeveloplist[i].transform.FindChild("SillP/ico").gameObject.SetActive(true);
                    this.skillDeveloplist[i].transform.FindChild("SillP/ico").GetComponent<UITexture>().mainTexture = ResourceManager.LoadResource("PVZ/Texture/SkillIcon/" + org.GetOrgSkillInfoList()[i].pic_id) as Texture2D;
                    if (org.GetOrgSkillInfoList()[i].next_grade_id == 0)
                    {
                        continue;//满级技能没有下一级,不能升级
                    }
                    // The upgrade controls appear only for skills that have a next grade, because
                    // the cost shown is the learn tool of that next-grade skill.
                    this.skillDeveloplist[i].transform.FindChild("AddButton").gameObject.SetActive(true);
                    this.skillDeveloplist[i].transform.FindChild("Consume").gameObject.SetActive(true);
                    int num2 = GameManager.GetInstance().OrganismManager.GetOrganismSkillById(org.GetOrgSkillInfoList()[i].next_grade_id).learn_tool;
                    ToolInfo toolInfoByID = GameManager.GetInstance().ToolManager.GetToolInfoByID(num2);
                    this.skillDeveloplist[i].transform.FindChild("Consume/value").GetComponent<UILabel>().text = GameManager.GetInstance().ToolManager.GetToolInfoByID(num2).ToolName;
                    this.skillDeveloplist[i].transform.FindChild("remain").gameObject.SetActive(true);
                    // Looks up the stock of the current skill's learn tool, which here is only
                    // logged; the count displayed below uses the next grade's tool instead.
                    var learnToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(org.GetOrgSkillInfoList()[i].learn_tool);
                    Debug.LogError("the end tool:::::" + (learnToolInfo != null ? learnToolInfo.ToolAmount.ToString() : "0"));
                    // A tool missing from the warehouse is shown as a remaining count of "0".
                    if (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolInfoByID.Toolid) != null)
                    {
                        this.skillDeveloplist[i].transform.FindChild("remain/value").GetComponent<UILabel>().text = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolInfoByID.Toolid).ToolAmount.ToString();
                    }
                    else
                    {
                        this.skillDeveloplist[i].transform.FindChild("remain/value").GetComponent<UILabel>().text = "0";
                    }
                }
            }
            else
            {
                Debug.LogError("org.GetOrgSkillInfoList() is null");
            }
        }
    }

    /// <summary>
    /// Puts every development slot back into its locked, empty state with no upgrade, cost or
    /// remaining-count controls.
    /// </summary>
    public void DisablSillDev()
    {
        foreach (GameObject obj2 in this.skillDeveloplist)
        {
            obj2.transform.FindChild("AddButton").gameObject.SetActive(false);
            obj2.transform.FindChild("Consume").gameObject.SetActive(false);
            obj2.transform.FindChild("remain").gameObject.SetActive(false);
            obj2.transform.FindChild("SillP/grade").gameObject.SetActive(false);
            obj2.transform.FindChild("SillP/name").gameObject.SetActive(false);
            obj2.transform.FindChild("SillP/ico").gameObject.SetActive(false);
            obj2.transform.FindChild("SillP/NoIco").gameObject.SetActive(false);
            obj2.transform.FindChild("SillP/lock").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same reset as DisablSillDev, but for the right-panel skill slots, which have no upgrade
    /// controls.
    /// </summary>
    public void DisableSkillRight()
    {
        foreach (GameObject obj2 in this.skillInfoList)
        {
            obj2.transform.FindChild("grade").gameObject.SetActive(false);
            obj2.transform.FindChild("ico").gameObject.SetActive(false);
            obj2.transform.FindChild("name").gameObject.SetActive(false);
            obj2.transform.FindChild("NoIco").gameObject.SetActive(false);
            obj2.transform.FindChild("lock").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fills the right panel: quality and growth buttons, icon, name, level, fight power,
    /// experience bar, quality sprite, growth, output and ClassId, then hands the organism to every
    /// skill icon button and draws the skill slots.
    /// </summary>
    public void InitRight(OrganismsInfo org)
    {
        this.rightQualityButton.org = org;
        this.grouthButton.org = org;
        this.org_ico.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(org.Pid);
        this.orgname.text = org.GetOrganismBaseInfo().Name;
        this.orgGrade.text = "lv." + org.Grade;
        this.fightPowerBigNum.InitUI(org.Power);
        // Experience values are strings parsed as decimals, and the bar shows progress within the
        // current level. Example: Experience 150, Min 100, Max 300 gives (150-100)/(300-100) =
        // 0.25, so the slider is 0.25 and the label "25%". Equal Min and Max strings skip the
        // division and show a full bar.
        if (org.MaxExperience != org.MinExperience)
        {
            this.expUISlider.sliderValue = (float) ((decimal.Parse(org.Experience) - decimal.Parse(org.MinExperience)) / (decimal.Parse(org.MaxExperience) - decimal.Parse(org.MinExperience)));
            // The cast to int truncates, so 0.999 would show as "99%".
            this.exppercent.text = ((int) (((decimal.Parse(org.Experience) - decimal.Parse(org.MinExperience)) / (decimal.Parse(org.MaxExperience) - decimal.Parse(org.MinExperience))) * 100M)).ToString() + "%";
        }
        else
        {
            this.expUISlider.sliderValue = 1f;
            this.exppercent.text = "100%";
        }
        this.qualityRight.spriteName = "quality_" + org.QualityId;
        this.grouth.text = org.Pullulation.ToString();
        this.output.text = org.GetOrganismBaseInfo().PhotoSynthesisReward.ToString();
        this.starGrade.text = org.GetOrganismBaseInfo().ClassId.ToString();
        foreach (PlantSkillButton button in this.skillIcoButton)
        {
            button.org = org;
        }
        this.SkillShow(org);
    }

    /// <summary>
    /// GridNum 0 leaves both markers as they were, and so do values other than 1 and 2.
    /// </summary>
    public void ShowOrgGrid(OrganismsInfo org)
    {
        this.gridButton.org = org;
        if (org.GetOrganismBaseInfo().GridNum != 0)
        {
            if (org.GetOrganismBaseInfo().GridNum == 1)
            {
                this.gridObj[1].SetActive(false);
                this.gridObj[0].SetActive(true);
            }
            if (org.GetOrganismBaseInfo().GridNum == 2)
            {
                this.gridObj[0].SetActive(true);
                this.gridObj[1].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Draws the right-panel skill slots with the same three passes as InitOrgDevelop: all locked,
    /// CanLearnSkillNum slots opened with an empty icon, then the organism's skills filled in from
    /// slot 0, but without cost or upgrade controls.
    /// </summary>
    public void SkillShow(OrganismsInfo org)
    {
        for (int j = 0; j < this.skillInfoList.Length; j++)
        {
            this.skillInfoList[j].transform.FindChild("lock").gameObject.SetActive(true);
        }
        this.DisableSkillRight();
        if (GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId) != null)
        {
            for (int k = 0; k < GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).CanLearnSkillNum; k++)
            {
                this.skillInfoList[k].transform.FindChild("lock").gameObject.SetActive(false);
                this.skillInfoList[k].transform.FindChild("NoIco").gameObject.SetActive(true);
            }
            if ((org.GetOrgSkillInfoList() != null) && (org.GetOrgSkillInfoList().Count <= 4))
            {
                for (int i = 0; i < org.GetOrgSkillInfoList().Count; i++)
                {
                    this.skillInfoList[i].transform.FindChild("lock").gameObject.SetActive(false);
                    this.skillInfoList[i].transform.FindChild("NoIco").gameObject.SetActive(false);
                    this.skillInfoList[i].transform.FindChild("name").gameObject.SetActive(true);
                    this.skillInfoList[i].transform.FindChild("name").GetComponent<UILabel>().text = org.GetOrgSkillInfoList()[i].name;
                    this.skillInfoList[i].transform.FindChild("grade").gameObject.SetActive(true);
                    this.skillInfoList[i].transform.FindChild("grade").GetComponent<UILabel>().text = "lv." + org.GetOrgSkillInfoList()[i].grade;
                    this.skillInfoList[i].transform.FindChild("ico").gameObject.SetActive(true);
                    this.skillInfoList[i].transform.FindChild("ico").GetComponent<UITexture>().mainTexture = ResourceManager.LoadResource("PVZ/Texture/SkillIcon/" + org.GetOrgSkillInfoList()[i].pic_id) as Texture2D;
                }
            }
        }
    }

    /// <summary>
    /// Dispatches on the clicked GameObject's name after the base handling. The tab buttons show
    /// one content object, hide the other two and rebuild the shown tab from the warehouse
    /// control's current chosen organism rather than the orgDetail field.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        string name = button.name;
        switch (name)
        {
            case "Addquality":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                // Reads the quality sprite shown beside the clicked button; when it is
                // "quality_15" a banner is shown and no quality request is started.
                if (button.transform.parent.FindChild("parent/value").gameObject.GetComponent<UISprite>().spriteName == "quality_15")
                {
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@NewWarehouse03"));
                    return;
                }
                this.AddQualityHandle();
                return;
            case "TagButton_1":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                this.orgDetailContent.SetActive(true);
                this.orgAttributeContent.SetActive(false);
                this.skillDevelopContent.SetActive(false);
                this.initOrgDetail(this.whWinControl.orgtoolButton.chooseOrg);
                return;
            case "TagButton_2":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                this.orgDetailContent.SetActive(false);
                this.orgAttributeContent.SetActive(true);
                this.skillDevelopContent.SetActive(false);
                this.InitOrgAttibute(this.whWinControl.orgtoolButton.chooseOrg);
                return;
            case "TagButton_3":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                this.orgDetailContent.SetActive(false);
                this.orgAttributeContent.SetActive(false);
                this.skillDevelopContent.SetActive(true);
                this.InitOrgDevelop(this.whWinControl.orgtoolButton.chooseOrg);
                return;
            case "AddGrouth":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                this.AddGrouthHandle();
                return;
            case "AddButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                this.DevelopSkill(button);
                return;
            // Clicking an empty learnable slot, whose object is named NoIco, opens skill learning.
            case "NoIco":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                this.LearSkill(button);
                return;
            case "nextButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                // Next and previous move the selection through the warehouse control's tool
                // button, and the returned organism rebuilds every tab.
                this.RefreshInfo(this.whWinControl.orgtoolButton.GetNextOrg());
                return;
            case "preButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                this.RefreshInfo(this.whWinControl.orgtoolButton.GetPreOrg());
                return;
            case "SellButton":
                this.SellOrgHandle();
                return;
            case "evolveButton":
                this.EvolveHandle();
                return;
            case "strenthButton":
                this.StrenthOrgHandle();
                return;
            case "talentButton":
                this.TalentOrgHandle();
                return;
        }
    }

    /// <summary>
    /// Closes this window, the warehouse window and the warehouse control only when the talent
    /// control reports that it opened its window; otherwise everything stays open.
    /// </summary>
    private void TalentOrgHandle()
    {
        TalentWindowControl control = (object)GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl;
        if (control.OpenNeedWindow(this.whWinControl.orgtoolButton.chooseOrg))
        {
            base.hideWindow();
            this.whWinControl.wareHouseWindow.hideWindow();
            this.whWinControl.Dispose();
        }
    }

    /// <summary>
    /// Closes this window and the warehouse window and disposes the shared control before the
    /// factory window opens on its strengthen tab; EvolveHandle below does the same with the evolve
    /// tab.
    /// </summary>
    private void StrenthOrgHandle()
    {
        base.hideWindow();
        this.whWinControl.wareHouseWindow.hideWindow();
        this.whWinControl.Dispose();
        StenthFactoryWinContr control = (object)GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        control.OpenWindow(StrentthMenuBtnType.strenth);
    }

    private void EvolveHandle()
    {
        base.hideWindow();
        this.whWinControl.wareHouseWindow.hideWindow();
        this.whWinControl.Dispose();
        StenthFactoryWinContr control = (object)GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        control.OpenWindow(StrentthMenuBtnType.evolve);
    }

    /// <summary>
    /// Opens a sell confirmation for one unit priced at the base sell price in gold coins. The
    /// organism is captured when the dialog opens, so the request sells that organism even if the
    /// selection changes before confirming. The count passed to the callback is not used; the
    /// request always asks for quantity 1.
    /// </summary>
    private void SellOrgHandle()
    {
        OrganismsInfo org = this.whWinControl.orgtoolButton.chooseOrg;
        Texture2D image = null;
        image = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(org.Pid);
        int price = org.GetOrganismBaseInfo().SellBasePrice;
        OptionDialogWindow win = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
        win.InitOptionDialogWindow(OptionDialogWindowUseType.UseForSelling, org.GetOrganismBaseInfo().Name, 1, 1, 1, MoneyType.GoldCoin, price, image);
        win.OnClickSureEvent = delegate (int count) {
            // SellOrgById receives the failure callback before the success callback.
            GameManager.GetInstance().WareHouseManager.SellOrgById(org.Id, 1, new Action<object>(this.OnCommonLoadingFail), new Action<object>(this.OnSellOrgLoadingSuccess));
        };
    }

    /// <summary>
    /// The success payload's string form is parsed as a decimal and added to the player's gold. The
    /// banner reads the sold organism's name from chooseOrg before NextOrg moves the selection, so
    /// reordering these steps would name the wrong organism.
    /// </summary>
    private void OnSellOrgLoadingSuccess(object obj)
    {
        string goldStr = obj.ToString();
        GameManager.GetInstance().PlayerManager.playerInfo.gold_count += decimal.Parse(goldStr);
        GameManager.GetInstance().WareHouseManager.RemoveOrgFromWareHouse(this.whWinControl.orgtoolButton.chooseOrg.Id);
        string content = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window114", "1", this.whWinControl.orgtoolButton.chooseOrg.GetOrganismBaseInfo().Name, goldStr, null, null);
        GameManager.GetInstance().NGUIManager.CreateErrorBanner(content);
        this.RefreshInfo(this.NextOrg());
        this.whWinControl.RefreshInfoFromWareHouse();
        this.whWinControl.RefreshOrgContent();
    }

    /// <summary>
    /// Shared failure callback for the sell request; it only logs.
    /// </summary>
    private void OnCommonLoadingFail(object obj)
    {
        Debug.LogError("后台通信失败");
    }

    /// <summary>
    /// Moves the warehouse selection after a sale. If the chosen organism is the last in orgList,
    /// indexleft steps back and the returned organism is orgList[Count-2]; otherwise indexleft
    /// steps forward and the new chosen organism is returned. Example: with 5 entries and the last
    /// one chosen, the result is orgList[3].
    /// </summary>
    private OrganismsInfo NextOrg()
    {
        OrganismsInfo chooseOrg = this.whWinControl.orgtoolButton.chooseOrg;
        if (chooseOrg.Id == this.whWinControl.orgList[this.whWinControl.orgList.Count - 1].Id)
        {
            this.whWinControl.orgtoolButton.indexleft--;
            this.whWinControl.orgtoolButton.chooseOrg = this.whWinControl.orgList[this.whWinControl.orgtoolButton.indexleft];
            return this.whWinControl.orgList[this.whWinControl.orgList.Count - 2];
        }
        this.whWinControl.orgtoolButton.indexleft++;
        this.whWinControl.orgtoolButton.chooseOrg = this.whWinControl.orgList[this.whWinControl.orgtoolButton.indexleft];
        return this.whWinControl.orgtoolButton.chooseOrg;
    }

    /// <summary>
    /// Opens the skill-learn panel and stores it on the warehouse control, but only if the tool
    /// button reports at least one skill book; with none, a banner is shown instead.
    /// </summary>
    private void LearSkill(GameObject button)
    {
        List<MyToolInfo> skillbookList = this.whWinControl.orgtoolButton.GetskillBooksList();
        Debug.LogError("toolist.Count:::::" + skillbookList.Count);
        if ((skillbookList == null) || (skillbookList.Count == 0))
        {
            string languageByName = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory18");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(languageByName);
            return;
        }
        this.whWinControl.skillLearnWin = GameManager.GetInstance().NGUIManager.OpenWindow<SkillLearPanelWindow>("SkillLearPanelW");
    }

    /// <summary>
    /// Rebuilds all four views for one organism, including the tabs that are hidden, so switching
    /// tabs later shows current data.
    /// </summary>
    public void RefreshInfo(OrganismsInfo org)
    {
        this.InitRight(org);
        this.initOrgDetail(org);
        this.InitOrgAttibute(org);
        this.InitOrgDevelop(org);
    }

    /// <summary>
    /// Finds which of the first four development slots holds the clicked button by checking
    /// ancestry, and passes that slot's index and its SillP child (a sibling of the button) on.
    /// </summary>
    private void DevelopSkill(GameObject button)
    {
        if (button.transform.IsChildOf(this.skillDeveloplist[0].transform))
        {
            this.DevelopSkillHandle(0, button.transform.parent.FindChild("SillP").gameObject);
        }
        if (button.transform.IsChildOf(this.skillDeveloplist[1].transform))
        {
            this.DevelopSkillHandle(1, button.transform.parent.FindChild("SillP").gameObject);
        }
        if (button.transform.IsChildOf(this.skillDeveloplist[2].transform))
        {
            this.DevelopSkillHandle(2, button.transform.parent.FindChild("SillP").gameObject);
        }
        if (button.transform.IsChildOf(this.skillDeveloplist[3].transform))
        {
            this.DevelopSkillHandle(3, button.transform.parent.FindChild("SillP").gameObject);
        }
    }

    /// <summary>
    /// Resolves the current skill at the slot index, its next-grade skill, and the tool that next
    /// grade requires. With reminders off the request is sent at once. Otherwise a confirmation
    /// shows the learn probability and tool name, and its remind toggle writes the inverse of the
    /// checkbox into the shared isRemind flag.
    /// </summary>
    private void DevelopSkillHandle(int index, GameObject fatherbutton)
    {
        SkillInfo skillInfo = this.whWinControl.orgtoolButton.chooseOrg.GetOrgSkillInfoList()[index];
        ToolInfo tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(this.whWinControl.orgtoolButton.chooseOrg.GetOrgSkillInfoList()[index].learn_tool);
        SkillInfo skillInfoByID = GameManager.GetInstance().OrganismManager.GetOrganismSkillById(this.whWinControl.orgtoolButton.chooseOrg.GetOrgSkillInfoList()[index].next_grade_id);
        ToolInfo toolnext = GameManager.GetInstance().ToolManager.GetToolInfoByID(skillInfoByID.learn_tool);
        Debug.LogError("The Pre toolNextName::::;" + toolnext.ToolName);
        if (!this.whWinControl.isRemind)
        {
            this.NetRequestUpskill(skillInfo, toolnext, fatherbutton);
        }
        else
        {
            int learn_probability = this.whWinControl.orgtoolButton.chooseOrg.GetOrgSkillInfoList()[index].learn_probability;
            string str2 = toolnext.ToolName;
            string description = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory07", learn_probability.ToString(), str2, null, null, null);
            Texture2D icon = GameManager.GetInstance().ToolManager.GetIconByToolID(skillInfoByID.learn_tool);
            OptionWindow win = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
            win.InitOptionWindow(description, null, icon, true, false);
            win.OnClickOkEvent = delegate {
                this.NetRequestUpskill(skillInfo, toolnext, fatherbutton);
            };
            win.OnRemindChooseChangeEvent = delegate (bool isRemind) {
                this.whWinControl.isRemind = !isRemind;
            };
        }
    }

    /// <summary>
    /// Sends the upgrade using the next grade's tool and the current skill id. An unchanged skill
    /// id (prev_id equals now_id) still consumes one tool, shows a banner and refreshes. A changed
    /// id consumes one tool and swaps the id in the warehouse organism's SkillIdList at the same
    /// index. It then plays an effect on the slot, makes that warehouse organism the chosen one and
    /// refreshes this window and the warehouse. A prev_id the chosen organism does not have changes
    /// nothing.
    /// </summary>
    private void NetRequestUpskill(SkillInfo skillInfo, ToolInfo tool, GameObject fatherbutton)
    {
        // Captured so the banner text uses the organism the request was sent for.
        OrganismsInfo theOrg = this.whWinControl.orgtoolButton.chooseOrg;
        GameManager.GetInstance().OrganismManager.UpSkill(this.whWinControl.orgtoolButton.chooseOrg.Id, tool.Toolid, skillInfo.id, delegate (object upSkillNetData) {
            UpSkillNetData data = upSkillNetData as UpSkillNetData;
            if (data.prev_id == data.now_id)
            {
                Debug.LogError("删除前toolMount::::" + GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(tool.Toolid).ToolAmount);
                GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(tool.Toolid, 1);
                Debug.LogError("删除后toolMount::::" + GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(tool.Toolid).ToolAmount);
                string languageByName = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window098", theOrg.GetOrganismBaseInfo().Name, skillInfo.name, null, null, null);
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(languageByName);
                this.RefreshInfo(this.whWinControl.orgtoolButton.chooseOrg);
            }
            else if (this.whWinControl.orgtoolButton.chooseOrg.SkillIdList.Contains(data.prev_id))
            {
                GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(tool.Toolid, 1);
                OrganismsInfo orgByIDfromWareHouse = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(this.whWinControl.orgtoolButton.chooseOrg.Id);
                orgByIDfromWareHouse.SkillIdList[orgByIDfromWareHouse.SkillIdList.IndexOf(data.prev_id)] = data.now_id;
                string path = "PVZ/Effect/PropUp/PropUp";
                GameObject effect = GameManager.GetInstance().NGUIManager.CreateEffect(path);
                effect.transform.parent = fatherbutton.transform;
                effect.transform.localPosition = Vector3.zero;
                Debug.Log("name" + this.whWinControl.orgtoolButton.name);
                Debug.Log("升级成功");
                // The chosen organism is replaced by the warehouse copy that was just edited, so
                // later reads see the new skill id.
                this.whWinControl.orgtoolButton.chooseOrg = orgByIDfromWareHouse;
                this.RefreshInfo(orgByIDfromWareHouse);
                this.whWinControl.RefreshInfoFromWareHouse();
                this.whWinControl.RefreshOrgContent();
                // The level-up effect lives for two seconds under the slot before DestroyObj
                // removes it.
                base.StartCoroutine(this.DestroyObj(effect));
            }
        }, delegate (object upSkillFailNetData) {
            Debug.LogError("后台通信失败");
        });
    }

    /// <summary>
    /// Coroutine that removes an effect two seconds after it starts.
    /// </summary>
    private IEnumerator DestroyObj(GameObject obj)
    {
        yield return new WaitForSeconds(2f);
        UnityEngine.Object.Destroy(obj);
    }

    /// <summary>
    /// Picks the quality tool from the current QualityId: 12, 13 and 14 each map to their own tool
    /// id and every other quality uses 0x10. The tool is stored on the warehouse control because
    /// OnLoadingSuccessEvent removes one of it later. With reminders on, a confirmation shows the
    /// tool name and the quality's SucessRatio, or "0" when the quality has no record.
    /// </summary>
    private void AddQualityHandle()
    {
        ToolInfo qualityTool;
        // Must be set before any request is sent, because the shared success callback branches on
        // it.
        this.chooseWHButton = WareHouseButtonType.AddQuality;
        OrganismsInfo org = this.whWinControl.orgtoolButton.chooseOrg;
        if (org.QualityId == 12)
        {
            qualityTool = GameManager.GetInstance().ToolManager.GetToolInfoByID(0x342);
        }
        else if (org.QualityId == 13)
        {
            qualityTool = GameManager.GetInstance().ToolManager.GetToolInfoByID(0x343);
        }
        else if (org.QualityId == 14)
        {
            qualityTool = GameManager.GetInstance().ToolManager.GetToolInfoByID(0x344);
        }
        else
        {
            qualityTool = GameManager.GetInstance().ToolManager.GetToolInfoByID(0x10);
        }
        this.whWinControl.qualityTool = qualityTool;
        if (!this.whWinControl.isRemind)
        {
            this.AddQualityNetRequest(qualityTool);
        }
        else
        {
            OptionWindow win = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
            if (win != null)
            {
                string toolName = qualityTool.ToolName;
                string description = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory02", toolName, null, null, null, null);
                string perscent = "0";
                if (GameManager.GetInstance().OrganismManager.GetOrganismQualityById(this.whWinControl.orgtoolButton.chooseOrg.QualityId) == null)
                {
                    perscent = "0";
                }
                else
                {
                    int num2 = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(this.whWinControl.orgtoolButton.chooseOrg.QualityId).SucessRatio;
                    perscent = num2.ToString();
                }
                string promotePercent = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory03", perscent, null, null, null, null);
                Texture2D icon = GameManager.GetInstance().ToolManager.GetIconByToolID(qualityTool.Toolid);
                win.InitOptionWindow(description, promotePercent, icon, true, false);
                win.OnClickOkEvent = delegate {
                    this.AddQualityNetRequest(qualityTool);
                };
                win.OnRemindChooseChangeEvent = new Action<bool>(this.CancleRemind);
            }
        }
    }

    /// <summary>
    /// Blocks the request with a banner when the chosen tool is missing or at zero stock. The
    /// request itself passes qualityToolId, set to 0x10, by reference together with the chosen
    /// organism's id.
    /// </summary>
    private void AddQualityNetRequest(ToolInfo tool)
    {
        if ((GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(tool.Toolid) == null) || (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(tool.Toolid).ToolAmount == 0))
        {
            string content = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory04", tool.ToolName, null, null, null, null);
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(content);
        }
        else
        {
            int qualityToolId = 0x10;
            GameManager.GetInstance().OrganismManager.ImpoveOrganismQuality(this.whWinControl.orgtoolButton.chooseOrg.Id, ref qualityToolId, new Action<object>(this.OnLoadingSuccessEvent), new Action<object>(this.OnLoadingFailEvent));
        }
    }

    /// <summary>
    /// The dialog reports the checkbox state, and the shared flag stores its inverse, so checking
    /// it stops further confirmations.
    /// </summary>
    private void CancleRemind(bool isRemind)
    {
        this.whWinControl.isRemind = !isRemind;
    }

    /// <summary>
    /// Growth counterpart of AddQualityHandle; it has no tool selection and always shows tool 0x11
    /// in the confirmation.
    /// </summary>
    private void AddGrouthHandle()
    {
        this.chooseWHButton = WareHouseButtonType.AddGrouth;
        if (!this.whWinControl.isRemind)
        {
            this.AddGrouthNetRequest();
        }
        else
        {
            OptionWindow win = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
            if (win != null)
            {
                string description = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory05");
                Texture2D icon = GameManager.GetInstance().ToolManager.GetIconByToolID(0x11);
                win.InitOptionWindow(description, null, icon, true, false);
                win.OnClickOkEvent = delegate {
                    this.AddGrouthNetRequest();
                };
                win.OnRemindChooseChangeEvent = new Action<bool>(this.CancleRemind);
            }
        }
    }

    /// <summary>
    /// Blocks the request with a banner when tool 0x11 is missing or at zero stock; otherwise it
    /// asks the organism manager to refresh the organism's maturity, with the shared callbacks.
    /// </summary>
    private void AddGrouthNetRequest()
    {
        if ((GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(0x11) == null) || (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(0x11).ToolAmount == 0))
        {
            string content = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory06");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(content);
        }
        else
        {
            GameManager.GetInstance().OrganismManager.RefreshOrgMature(this.whWinControl.orgtoolButton.chooseOrg.Id, new Action<object>(this.OnLoadingSuccessEvent), new Action<object>(this.OnLoadingFailEvent));
        }
    }

    private void OnLoadingFailEvent(object obj)
    {
        switch (this.chooseWHButton)
        {
            case WareHouseButtonType.AddQuality:
                break;

            case WareHouseButtonType.AddGrouth:
                break;
        }
    }

    /// <summary>
    /// Shared success handler for quality and growth requests, branching on chooseWHButton.
    /// </summary>
    private void OnLoadingSuccessEvent(object obj)
    {
        Debug.LogError("++++++++++++++++++刷新失败  刷新品质刷新书");
        switch (this.chooseWHButton)
        {
            case WareHouseButtonType.AddQuality:
                // The payload is compared against string.Empty as an object. A match shows the
                // improve-failed banner but still removes one of the stored quality tool and
                // refreshes the warehouse counts.
                if (obj == string.Empty)
                {
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Compound_impoveFail"));
                    GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(this.whWinControl.qualityTool.Toolid, 1);
                    this.whWinControl.RefreshInfoFromWareHouse();
                    this.whWinControl.RefreshContenBtnBoxShow();
                    Debug.LogError("----------------------刷新失败  刷新品质刷新书");
                }
                else
                {
                    string showTitle = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window061", this.whWinControl.orgtoolButton.chooseOrg.GetOrganismBaseInfo().Name, null, null, null, null);
                    // The change window is opened with the chosen organism before either copy is
                    // updated from the payload.
                    GameManager.GetInstance().NGUIManager.OpenWindow<PlantInfoChangeWin>("PlantChangeWindow").initWindow(this.whWinControl.orgtoolButton.chooseOrg, obj, GetBackOrgType.improveChangeOrganismNetData, showTitle, true, false, null);
                    GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(this.whWinControl.qualityTool.Toolid, 1);
                    // The warehouse copy and chooseOrg are each updated with ChangeOrganismInfo,
                    // then the whole window is rebuilt from chooseOrg.
                    GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(this.whWinControl.orgtoolButton.chooseOrg.Id).ChangeOrganismInfo((obj as ImproveChangeOrganismNetData).org);
                    this.whWinControl.RefreshInfoFromWareHouse();
                    Debug.LogError("the Pre  QualityId::" + this.whWinControl.orgtoolButton.chooseOrg.QualityId);
                    this.whWinControl.orgtoolButton.chooseOrg.ChangeOrganismInfo((obj as ImproveChangeOrganismNetData).org);
                    Debug.LogError("The NetData :::" + (obj as ImproveChangeOrganismNetData).org.quality_id);
                    Debug.LogError("the End  QualityId::" + this.whWinControl.orgtoolButton.chooseOrg.QualityId);
                    this.RefreshInfo(this.whWinControl.orgtoolButton.chooseOrg);
                }
                break;

            case WareHouseButtonType.AddGrouth:
            {
                string title = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window060", this.whWinControl.orgtoolButton.chooseOrg.GetOrganismBaseInfo().Name, null, null, null, null);
                // Same sequence as the quality success path, with the growth title, the opposite
                // pair of flags on the change window, and tool 0x11 consumed.
                GameManager.GetInstance().NGUIManager.OpenWindow<PlantInfoChangeWin>("PlantChangeWindow").initWindow(this.whWinControl.orgtoolButton.chooseOrg, obj, GetBackOrgType.improveChangeOrganismNetData, title, false, true, null);
                GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(0x11, 1);
                GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(this.whWinControl.orgtoolButton.chooseOrg.Id).ChangeOrganismInfo((obj as ImproveChangeOrganismNetData).org);
                this.whWinControl.RefreshInfoFromWareHouse();
                this.whWinControl.orgtoolButton.chooseOrg.ChangeOrganismInfo((obj as ImproveChangeOrganismNetData).org);
                this.RefreshInfo(this.whWinControl.orgtoolButton.chooseOrg);
                break;
            }
        }
    }

    /// <summary>
    /// Trims the level, shows both labels, and clamps any parsed level above 10 to "10". An
    /// unparsable string is printed and used unchanged. Level "0" hides both labels, destroys both
    /// effects and hides the talent ball. Any other level turns the talent ball on and rebuilds
    /// both effects only if it differs from currentSoulBallLv. Example: "12" becomes "10" and loads
    /// the effects whose paths end in _10.
    /// </summary>
    private void ShowSoulBall(string soulLv)
    {
        soulLv = soulLv.Trim();
        this.EnabelGeniusLabel(1);
        this.EnabelSoulLabel(1);
        try
        {
            // Only values above 10 are changed; negative numbers pass through as parsed text.
            int num = int.Parse(soulLv);
            if (num > 10)
            {
                soulLv = 10.ToString();
            }
        }
        catch (Exception exception)
        {
            pvz_monobase.print(exception.Message);
        }
        if (soulLv == "0")
        {
            this.EnabelSoulLabel(2);
            // Destroying on level 0 means no soul effect remains, and a later non-zero level is
            // always different from the stored 0, so the effect is recreated.
            UnityEngine.Object.Destroy(this.soulBall);
        }
        else if (soulLv != this.currentSoulBallLv.ToString())
        {
            UnityEngine.Object.Destroy(this.soulBall);
            string path = "PVZ/effect/Tianfu_effect/Effect_LingHunQiu/Effect_LingHunQiu_" + soulLv;
            this.soulBall = GameManager.GetInstance().NGUIManager.CreateEffect(path);
            this.soulBall.transform.parent = this.talentSoul_trans;
            this.soulBall.transform.localPosition = new Vector3(108f, 38f, -60f);
            this.soulBall.transform.localScale = Vector3.one;
        }
        if (soulLv == "0")
        {
            this.talentBall.SetActive(false);
            this.EnabelGeniusLabel(2);
            UnityEngine.Object.Destroy(this.talentEffect);
        }
        else if ((soulLv != "0") && !this.talentBall.activeSelf)
        {
            this.talentBall.SetActive(true);
        }
        // Uses the same level comparison as the soul effect, so both effects are rebuilt together
        // or not at all.
        if ((soulLv != "0") && (soulLv != this.currentSoulBallLv.ToString()))
        {
            UnityEngine.Object.Destroy(this.talentEffect);
            string name = "PVZ/effect/Tianfu_effect/Effect_TianFuQiu/Effect_TianFuQiu_";
            this.talentEffect = GameManager.GetInstance().NGUIManager.CreateEffect(name + soulLv);
            this.talentEffect.transform.parent = this.talentSoul_trans;
            this.talentEffect.transform.localScale = 0.7f * Vector3.one;
            this.talentEffect.transform.localPosition = new Vector3(-100f, 36f, -60f);
        }
        // Stored after both effects are handled, so the comparisons above still see the previous
        // level.
        this.currentSoulBallLv = PVZ_XML_manager.GetValue(soulLv);
    }

    /// <summary>
    /// Type 1 shows the soul label and type 2 hides it; any other value does nothing. The
    /// activeInHierarchy check skips calls that would not change anything.
    /// </summary>
    private void EnabelSoulLabel(int type)
    {
        switch (type)
        {
            case 1:
                if (!this.SoulLabel.gameObject.activeInHierarchy)
                {
                    this.SoulLabel.gameObject.SetActive(true);
                }
                break;

            case 2:
                if (this.SoulLabel.gameObject.activeInHierarchy)
                {
                    this.SoulLabel.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Same show/hide switch as EnabelSoulLabel, applied to the genius label.
    /// </summary>
    private void EnabelGeniusLabel(int type)
    {
        switch (type)
        {
            case 1:
                if (!this.Geniuslabel.gameObject.activeInHierarchy)
                {
                    this.Geniuslabel.gameObject.SetActive(true);
                }
                break;

            case 2:
                if (this.Geniuslabel.gameObject.activeInHierarchy)
                {
                    this.Geniuslabel.gameObject.SetActive(false);
                }
                break;
        }
    }
}
