/*
 * Runs a four-tab NGUI workshop window where the player evolves a plant along one of two routes,
 * applies a tool to a plant, exchanges one tool for others, or merges an assistant plant into a
 * main plant using scrolls. ButtonEventBase routes every click by the button's GameObject name.
 * Each action stores its kind in chooseBtn and then sends a request to a game manager;
 * OnLoadingSuccessEvent switches on that same field to show a result window and run the matching
 * Refresh handler. The selection state (both choose lists, menu and button type, isNeedRemind)
 * lives on the StenthFactoryWinContr controller, which each tab handler resets before rebuilding
 * contentBase.
 */
using System;
using System.Collections.Generic;
using LitJson;
using System.Linq;
using UnityEngine;

public class StrenthFactoryWin : NGUI_windowBase
{
    /// <summary>
    /// Resources folder prefix. It is joined with the name fields below to load the placeholder
    /// textures for empty slots, for example path + plantPName.
    /// </summary>
    public string path = "UI/Atlas/Compound/";
    public string matPName = "sucai";
    public string plantPName = "plant";
    public string toolPName = "daoju";
    public string mainPPName = "mainPlant";
    public string assisPPname = "assistantPlant";

    /// <summary>
    /// Tool id of the scroll that the merge tab counts and consumes. The warehouse amount of this
    /// id fills scrollNumInWH, and PlantSysRefreshHandle removes the chosen number of it after a
    /// merge. It defaults to TOOL_COMP_CATALYST.
    /// </summary>
    public int ScrollId = TOOL_COMP_CATALYST;
    public Transform secondOrg;
    public Transform closeBtn;

    public GameObject evolvePanel;
    public GameObject strenthPanel;
    public GameObject exchangePanel;
    public GameObject plantCompoundPanel;

    public UITexture ePlant;
    public UITexture eMat1;
    public UITexture ePlantEnd1;
    public UITexture eMat2;
    public UITexture ePlantEnd2;
    public UILabel lockofTool1;
    public UILabel lockofTool2;
    public GameObject[] buttons;
    public GameObject[] onebuttons;

    public UILabel successRate;
    public UITexture sPlant;
    public UITexture sMat;
    public UILabel sDes;

    public Transform exTool1;
    public Transform exToolEnd1;
    public Transform exTool2;
    public Transform exToolEnd2;
    public GameObject exchangeBtn1;
    public GameObject exchangeBtn2;

    public UITexture comMainPlant;
    public UITexture comAssisPlant;
    public UITexture comTool;
    public UILabel comScrollDes;
    public UILabel comScrouseNum;
    public GameObject comArtnoticeNum;
    public UILabel comtitleDes;

    public GameObject plantTagBtn;
    public GameObject toolTagBtn;
    /// <summary>
    /// Number of scrolls left in the warehouse, as shown in comScrollDes. initPantCompoundPanel
    /// sets it from the warehouse, and the plus and minus buttons move it opposite to the chosen
    /// count, so chosen plus left stays constant.
    /// </summary>
    int scrollNumInWH;

    public SPlantToolContent contentBase;

    public NGUI_TapContentBase FouthTapContent;
    public NGUI_TapContentBase OrgTooltapContent;
    private StenthFactoryWinContr strenthFaWinContr;
    /// <summary>
    /// Records which action sent the latest request. OnLoadingSuccessEvent switches on it, so it is
    /// set right before each send. A chained request overwrites it, which routes the next reply to
    /// a different branch.
    /// </summary>
    private StrenthFactotyBtn chooseBtn;

    /// <summary>
    /// Count confirmed in an exchange dialog. It is kept until the success callback so that the
    /// notice text and the warehouse update both use the same number.
    /// </summary>
    private int exchangeGoods1Num;
    private int exchangeGoods2Num;

    /// <summary>
    /// Skill picked in ForgetSkillWindow. After RemoveOrgSkill succeeds, SkillForgetRefreshHandle
    /// removes this skill's id from the warehouse plant.
    /// </summary>
    SkillInfo forgetSkill;
    /// <summary>
    /// Cost of route one's one-key evolution, stored when the oneKeyCost1 reply arrives.
    /// </summary>
    int oneKeyCost;
    /// <summary>
    /// Passed to LearnSkillRefreshHandle when a learnSkill reply is handled.
    /// </summary>
    [HideInInspector]
    public SkillInfo learnSkill;

    /// <summary>
    /// Tool ids that showComposeInfo compares with the chosen tool to decide which attribute the
    /// merge preview computes. TOOL_COMP_CATALYST is used only as the default of ScrollId.
    /// </summary>
    public const int TOOL_COMP_HP = 445;
    public const int TOOL_COMP_ATT = 446;
    public const int TOOL_COMP_MISS = 447;
    public const int TOOL_COMP_PRE = 448;
    public const int TOOL_COMP_SPEED = 449;
    public const int TOOL_COMP_CATALYST = 450;

    /// <summary>
    /// Fetches the shared controller first, because every later handler reads selection lists from
    /// it, and then sizes the item list to the plant list. For players with is_new equal to 1 it
    /// also dispatches a window message, as the close button and the evolution paths do.
    /// </summary>
    protected override void begin() 
    {
        base.begin();
        strenthFaWinContr = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        // init and updateAllIndex are both given the same count; every list switch in this class
        // repeats this pair of calls.
        contentBase.init(strenthFaWinContr.orgList.Count);
        contentBase.updateAllIndex(strenthFaWinContr.orgList.Count);
        if (GameManager.GetInstance().PlayerManager.playerInfo.is_new==1)
        {
            NGUIMessage msg = new NGUIMessage();
            msg.ExtralMessage = "StrenthWin is open";
            GameManager.GetInstance().WindowEventManager.DispatchMessage(msg);
        }
      
    }
    public override void OnOverAnimComplete()
    {
        base.OnOverAnimComplete();
    }

    /// <summary>
    /// Empties the evolve tab: every slot gets its placeholder back and has its stored plant or
    /// tool set to null, and both route button pairs and both lock labels are hidden. Only the
    /// plant list tag stays visible, because evolution selects plants only.
    /// </summary>
    public void initEvolvePanel()
    {
        ChangeTexture(ePlant, path + plantPName);
        ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo = null;
        ChangeTexture(eMat1, path + matPName);
        eMat1.GetComponent<PVZ_buttonMat>().tool = null;
        ChangeTexture(ePlantEnd1, path + plantPName);
        ePlantEnd1.GetComponent<PVZ_buttonEvolve_2>().org = null;
        ChangeTexture(eMat2, path + matPName);
        eMat2.GetComponent<PVZ_buttonMat>().tool = null;
        ChangeTexture(ePlantEnd2, path + plantPName);
        ePlantEnd2.GetComponent<PVZ_buttonEvolve_2>().org = null;
        buttons[0].gameObject.SetActive(false);
        buttons[1].gameObject.SetActive(false);
        onebuttons[0].gameObject.SetActive(false);
        onebuttons[1].gameObject.SetActive(false);
        lockofTool1.gameObject.SetActive(false);
        lockofTool2.gameObject.SetActive(false);
        plantTagBtn.SetActive(true);
        toolTagBtn.SetActive(false);
    }

    /// <summary>
    /// Clears the strengthen tab: success rate "0", empty plant and tool slots, blank description.
    /// Both list tags are shown because this tab takes a plant and a tool.
    /// </summary>
    public void initStrenthPanel()
    {
        successRate.text = "0";
        ChangeTexture(sPlant, path + plantPName);
        sPlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo = null;
        ChangeTexture(sMat, path + matPName);
        sMat.GetComponent<PVZ_buttonMat>().tool = null;
        sDes.text = string.Empty;
        plantTagBtn.SetActive(true);
        toolTagBtn.SetActive(true);
        
    }

    /// <summary>
    /// Resets the four exchange slots through ChangeToolIcoAndNum, sets their tools to null and
    /// hides both exchange buttons. Only the tool tag is shown, since exchanges use tools alone.
    /// </summary>
    public void initExchangPanel()
    {
        ChangeToolIcoAndNum<Transform>(exTool1);
        exTool1.GetComponent<PVZ_buttonMat>().tool = null;
        ChangeToolIcoAndNum<Transform>(exToolEnd1);
        exToolEnd1.GetComponent<PVZ_buttonMat>().tool = null;
        ChangeToolIcoAndNum<Transform>(exTool2);
        exTool2.GetComponent<PVZ_buttonMat>().tool = null;
        ChangeToolIcoAndNum<Transform>(exToolEnd2);
        exToolEnd2.GetComponent<PVZ_buttonMat>().tool = null;
        exchangeBtn1.SetActive(false);
        exchangeBtn2.SetActive(false);
        plantTagBtn.SetActive(false);
        toolTagBtn.SetActive(true);
       
    }
    
    /// <summary>
    /// Resets the merge tab and reads the scroll stock for ScrollId. A missing warehouse entry
    /// counts as 0; otherwise its ToolAmount is used.
    /// </summary>
    public void initPantCompoundPanel()
    {
        ChangeTexture(comMainPlant, path + mainPPName);
        comMainPlant.gameObject.GetComponent<PlantCompoundPbtn>().orgInfo = null;
        ChangeTexture(comAssisPlant, path + assisPPname);
        comAssisPlant.gameObject.GetComponent<PlantCompoundPbtn>().orgInfo = null;
        ChangeTexture(comTool, path + toolPName );
        comTool.gameObject.GetComponent<PVZ_buttonMat>().tool = null;
        if (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(ScrollId) == null)
        {
            scrollNumInWH = 0;
        }
        else
        {
            scrollNumInWH = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(ScrollId).ToolAmount;
        }
        // The title goes back to its default text and the big-number preview is reset until
        // showComposeInfo fills it again.
        comtitleDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window002");
        comArtnoticeNum.GetComponent<ArtBigNumController>().InitLabel();
        comScrollDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window001", scrollNumInWH.ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
        // Each tag is activated only if it is not already active in the hierarchy; the other tab
        // resets set them unconditionally.
        if (!plantTagBtn.activeInHierarchy)
        {
            plantTagBtn.SetActive(true);
        }
        if (!toolTagBtn.activeInHierarchy)
        {
            toolTagBtn.SetActive(true);
        }
    }
    #region buttonHandle

    /// <summary>
    /// After the base handling, the click is routed by name. Tab buttons call the On...BtnHandle
    /// methods. The other buttons switch the list, send a request (setting chooseBtn first), change
    /// the scroll count, or close the window.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        switch (button.name)
        {
            case "TagButton_1":
                OnEvolveBtnHandle();
                break;
            case "TagButton_2":
                OnStrenBtnHandle();
                break;
            case "TagButton_3":
                OnExchangeBtnHandle();
                break;
            case "TagButton_4":
                OnCompoundBtnHandle();
                break;
            // Switches the shared list to plants. The page list is reset and loaded is cleared
            // before init, so contentBase rebuilds from orgList's count.
            case "PlantTagButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                contentBase.InitPageList();
                contentBase.loaded = false;
                strenthFaWinContr.currentButtonType = StrenthButtonType.Org;
                contentBase.init(strenthFaWinContr.orgList.Count);
                contentBase.updateAllIndex(strenthFaWinContr.orgList.Count);
                break;
            // The tool list shown depends on the current tab: strengthen tools, exchange tools or
            // merge tools, each sized by its own controller list. In the evolve tab no case
            // matches, so this button changes nothing there.
            case "ToolTagButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                switch (strenthFaWinContr.currentMenuType)
                {
                    case StrentthMenuBtnType.strenth:
                        strenthFaWinContr.currentButtonType = StrenthButtonType.UseForStrTool;
                        contentBase.InitPageList();
						contentBase.loaded = false;
						contentBase.init(strenthFaWinContr.useForStrToolList.Count);
                        contentBase.updateAllIndex(strenthFaWinContr.useForStrToolList.Count);
                        break;
                    case StrentthMenuBtnType.exchange:
                        strenthFaWinContr.currentButtonType = StrenthButtonType.ExchangeTool;
                        contentBase.InitPageList();
                        contentBase.loaded = false;
						contentBase.init(strenthFaWinContr.exchangeToolList.Count);
                        contentBase.updateAllIndex(strenthFaWinContr.exchangeToolList.Count);
                        break;
                    case StrentthMenuBtnType.compound:
                        strenthFaWinContr.currentButtonType = StrenthButtonType.FiveTool;
						contentBase.InitPageList();
						contentBase.loaded = false;
						contentBase.init(strenthFaWinContr.fiveToolToolList.Count);
                        contentBase.updateAllIndex(strenthFaWinContr.fiveToolToolList.Count);
                        break;
                }
                break;
           ////////////进化///////////
            case "evolveButton1": //进化路线一按钮
                // Route one reads index 0 of the route list; route two reads index 1. Before
                // anything is sent, IsOrgCanOpration checks the plant against the route's target
                // pid. A non-empty message is shown as a banner and the handler returns.
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                UnityEngine.Debug.LogError("OrgInfo.GardenID:::::" + ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo.GardenID+ "OrgInfoName:::" + ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo.GetOrganismBaseInfo().Name);
                UnityEngine.Debug.LogError("OrgEvlGrade::::" + ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].EvolutionRequireGrade);
                string str = IsOrgCanOpration(ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo, GameManager.GetInstance().OrganismManager
                    .GetOrganismBaseInfoById(ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo.Pid).GetOrgEvolutionRouteInfoList()[0].TargetOrganismPid);
                if (str != string.Empty)
                {
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(str);
                    return;
                }
                else 
                {
                    // The check above reads the plant on ePlant, while the request uses
                    // chooseOrgList[0]. evolveInfo is stored so that RefreshEvolve can later
                    // charge this route's NeedToolId and EvolutionRequireMoney.
                    chooseBtn = StrenthFactotyBtn.evolveBtn1;
                    OrganismsInfo org = strenthFaWinContr.chooseOrgList[0];
                    int RouteId = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(org.Pid)
                        .GetOrgEvolutionRouteInfoList()[0].RouteId;
                    GameManager.GetInstance().OrganismManager.EvolutionOrgansim(org.Id, RouteId, false,
                       OnLoadingSuccessEvent, OnLoadingFailEvent);
                    strenthFaWinContr.evolveInfo = strenthFaWinContr.chooseOrgList[0].GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0];
                }
                
                break;
            // Same steps as route one, but on index 1 of the route list and with chooseBtn set to
            // evolveBtn2.
            case "evolveButton2"://进化路线二按钮
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                UnityEngine.Debug.LogError("OrgInfo.GardenID:::::" + ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo.GardenID);
                string str1 = IsOrgCanOpration(ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo, GameManager.GetInstance().OrganismManager
                  .GetOrganismBaseInfoById(ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo.Pid).GetOrgEvolutionRouteInfoList()[1].TargetOrganismPid);

                if (str1 != string.Empty)
                {
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(str1);
                    return;
                }
                else 
                {
                    chooseBtn = StrenthFactotyBtn.evolveBtn2;
                    OrganismsInfo org = strenthFaWinContr.chooseOrgList[0];
                    int RouteId = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(org.Pid)
                        .GetOrgEvolutionRouteInfoList()[1].RouteId;
                    GameManager.GetInstance().OrganismManager.EvolutionOrgansim(org.Id, RouteId, false,
                       OnLoadingSuccessEvent, OnLoadingFailEvent);
                    strenthFaWinContr.evolveInfo = strenthFaWinContr.chooseOrgList[0].GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1];
                }
                
                break;
            // The one-key paths first ask only for the price through GetEvolutionOneKeyCost. The
            // reply comes back as an int under oneKeyCost1 or oneKeyCost2, and
            // OnLoadingSuccessEvent then sends the real evolution with its third argument set to
            // true.
            case "OneKeyButton1"://一键进化路线一按钮
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                UnityEngine.Debug.LogError("OrgInfo.GardenID:::::" + ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo.GardenID);
                string str3 = IsOrgCanOpration(ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo, GameManager.GetInstance().OrganismManager
                   .GetOrganismBaseInfoById(ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo.Pid).GetOrgEvolutionRouteInfoList()[0].TargetOrganismPid);

                if (str3 != string.Empty)
                {
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(str3);
                    return;
                }
                else 
                {
                    chooseBtn = StrenthFactotyBtn.oneKeyCost1;
                    OrganismsInfo org=strenthFaWinContr.chooseOrgList[0];
                    int RouteId = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(org.Pid)
                        .GetOrgEvolutionRouteInfoList()[0].RouteId;
                    GameManager.GetInstance().OrganismManager.GetEvolutionOneKeyCost(org.Id, RouteId, OnLoadingSuccessEvent, OnLoadingFailEvent);
                    // evolveInfo is set here as well, because RefreshOneEvolve reads it after the
                    // chained evolution returns.
                    strenthFaWinContr.evolveInfo = strenthFaWinContr.chooseOrgList[0].GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0];
                    
                }
               
                break;
            // Route two counterpart of the one-key path; its price reply is handled under
            // oneKeyCost2.
            case "OneKeyButton2"://一键进化路线二按钮
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                UnityEngine.Debug.LogError("OrgInfo.GardenID:::::" + ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo.GardenID);
                string str2 = IsOrgCanOpration(ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo, GameManager.GetInstance().OrganismManager
                  .GetOrganismBaseInfoById(ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo.Pid).GetOrgEvolutionRouteInfoList()[1].TargetOrganismPid);

                if (str2 != string.Empty)
                {
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(str2);
                    return;
                }
                else 
                {
                    chooseBtn = StrenthFactotyBtn.oneKeyCost2;
                    OrganismsInfo org = strenthFaWinContr.chooseOrgList[0];
                    int RouteId = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(org.Pid)
                      .GetOrgEvolutionRouteInfoList()[1].RouteId;
                    GameManager.GetInstance().OrganismManager.GetEvolutionOneKeyCost(org.Id, RouteId, OnLoadingSuccessEvent, OnLoadingFailEvent);
                    strenthFaWinContr.evolveInfo = strenthFaWinContr.chooseOrgList[0].GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1];
                }
                
                break;
            //////////////////植物合成/////////////////
            case "compoundButton":
                // Applies the chosen tool to the chosen plant in the strengthen tab. It runs only
                // when both sPlant and sMat hold something. A warehouse amount of 0 for that tool
                // gives a "@StrengthFactory25" banner naming the tool.
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                UnityEngine.Debug.LogError("strenthFaWinContr.chooseOrgList.Count:::::" + strenthFaWinContr.chooseOrgList.Count);
                UnityEngine.Debug.LogError("strenthFaWinContr.chooseToolList.Count::::" + strenthFaWinContr.chooseToolList.Count);
                if (sPlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo != null && sMat.GetComponent<PVZ_buttonMat>().tool != null)
                {
                    if (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(sMat.GetComponent<PVZ_buttonMat>().tool.Toolid).ToolAmount == 0)
                    {
                        string noticeStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory25", sMat.GetComponent<PVZ_buttonMat>().tool.ToolName);
                        GameManager.GetInstance().NGUIManager.CreateErrorBanner(noticeStr);
                        return;
                    }
                    else 
                    {
                        // compoundHandle receives the first entries of the controller's choose
                        // lists, not the objects stored on the slots.
                        OrganismsInfo use = strenthFaWinContr.chooseOrgList[0];
                        MyToolInfo usetool = strenthFaWinContr.chooseToolList[0];
                        compoundHandle(use, usetool);
                    }
                   
                }
               
                break;
            /////////////道具兑换////////////////
            case "exchangeButton1":
                // Both exchange buttons pass chooseToolList[0]. The btnType argument selects which
                // entry of that tool's exchange list is used.
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                exchangHandle(strenthFaWinContr.chooseToolList[0], StrenthFactotyBtn.exchangeTool1);
                break;
            case "exchangeButton2":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                exchangHandle(strenthFaWinContr.chooseToolList[0], StrenthFactotyBtn.exchangeTool2);
                break;
            //////////////组合孢子////////////////
            case "minus":
                // Lowers the chosen scroll count by one, but only at 2 or more, so it never drops
                // below 1, and returns that scroll to scrollNumInWH. Example: 3 chosen and 5 left
                // become 2 chosen and 6 left.
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                if (int.Parse(comScrouseNum.text) >= 2)
                {
                    int num = int.Parse(comScrouseNum.text);
                    num--;
                    comScrouseNum.text = num.ToString();
                    scrollNumInWH++;
                    comScrollDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window001", scrollNumInWH.ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
                }
                break;
            // Raises the count only when ScrollId is in the warehouse, the count is at most 9 (so
            // it tops out at 10) and the count is below the stored amount. Example: with an amount
            // of 4, counts 1, 2 and 3 may rise, but 4 may not.
            case "plus":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                if (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(ScrollId) != null && int.Parse(comScrouseNum.text) <= 9 && int.Parse(comScrouseNum.text) < GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(ScrollId).ToolAmount)
                {
                    int num = int.Parse(comScrouseNum.text);
                    num++;
                    comScrouseNum.text = num.ToString();
                    scrollNumInWH--;
                    comScrollDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window001", scrollNumInWH.ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
                }
                break;
            // A merge needs exactly two chosen plants, one chosen tool and an entry for ScrollId.
            // With reminders off, SynthesisOrgansim is sent at once with the main and assistant
            // ids, the tool and the shown scroll count. With reminders on, a confirm window names
            // the assistant plant and sends the same request on OK.
            case "PlantcompoundButton":
                if (strenthFaWinContr.chooseOrgList.Count == 2 && strenthFaWinContr.chooseToolList.Count == 1 && GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(ScrollId) != null)
                {
                    GameManager.GetInstance().AudioManager.AddSound("button_low");
                    if (!strenthFaWinContr.isNeedRemind)
                    {
                        chooseBtn = StrenthFactotyBtn.plantcompoundButton;
                        // The scroll count is read from the label at send time, so plus and minus
                        // presses made up to that moment are included.
                        int num = int.Parse(comScrouseNum.text);
                        int org1Id = comMainPlant.GetComponent<PlantCompoundPbtn>().orgInfo.Id;
                        int org2Id = comAssisPlant.GetComponent<PlantCompoundPbtn>().orgInfo.Id;
                        GameManager.GetInstance().OrganismManager.SynthesisOrgansim(org1Id, org2Id, strenthFaWinContr.chooseToolList[0].ToolId, num, OnLoadingSuccessEvent, OnLoadingFailEvent);
                    }
                    else if (strenthFaWinContr.isNeedRemind)
                    {
                        OptionWindow message = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
                        string remindStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window008", comAssisPlant.GetComponent<PlantCompoundPbtn>().orgInfo.GetOrganismBaseInfo().Name, string.Empty, string.Empty, string.Empty, string.Empty);
                        message.InitOptionWindow(remindStr, null, null, true, false);

                        message.OnClickOkEvent = delegate(){
                            GameManager.GetInstance().AudioManager.AddSound("button_normal");
                            chooseBtn = StrenthFactotyBtn.plantcompoundButton;
                            int num = int.Parse(comScrouseNum.text);
                            int org1Id = comMainPlant.GetComponent<PlantCompoundPbtn>().orgInfo.Id;
                            int org2Id = comAssisPlant.GetComponent<PlantCompoundPbtn>().orgInfo.Id;
                            GameManager.GetInstance().OrganismManager.SynthesisOrgansim(org1Id, org2Id, strenthFaWinContr.chooseToolList[0].ToolId, num, OnLoadingSuccessEvent, OnLoadingFailEvent);
                        };
                        // The window's remind toggle is stored inverted into isNeedRemind, the
                        // same way CancleRemind does it.
                        message.OnRemindChooseChangeEvent = delegate(bool isRemind)
                        {
                            strenthFaWinContr.isNeedRemind = !isRemind;
                        };
                    }
                }
                break;
            ///////////////////界面关闭////////////
            case "ButtonClose":
                // Sends the close message for new players, then disposes the controller before the
                // main window opens.
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)
                {
                    NGUIMessage msg = new NGUIMessage();
                    msg.ExtralMessage = "StrenthWin is close";
                    GameManager.GetInstance().WindowEventManager.DispatchMessage(msg);
                }
                strenthFaWinContr.Dispose();
                strenthFaWinContr.OpenMainWindow();
                break;

        }
    }
    /// <summary>
    /// Handler for the remind toggle of option windows. A true argument turns later confirmations
    /// off by setting isNeedRemind to false.
    /// </summary>
    private void CancleRemind(bool isRemind)
    {
        strenthFaWinContr.isNeedRemind = !isRemind;
    }

    /// <summary>
    /// Linear search that compares ToolId only; an empty list gives false.
    /// </summary>
    private bool IsInSkillBooks(MyToolInfo tool, List<MyToolInfo> toolList)
    {
        foreach(MyToolInfo p in toolList)
        {
            if (p.ToolId == tool.ToolId)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Picks the operation from the tool. Ids 13 to 15 call RefreshOrgHp; id 16 or ToolType 33 to
    /// 35 call ImpoveOrganismQuality; id 17 calls RefreshOrgMature; ToolType 5 is the skill path;
    /// ToolType 27 to 31 call StrengthenOrgansim. For most of these, isNeedRemind decides between
    /// sending at once and returning, or opening a confirm window whose OK sends the same request.
    /// </summary>
    private void compoundHandle(OrganismsInfo org,MyToolInfo usetool)
    {
        UnityEngine.Debug.LogError("toolId:::" + usetool.ToolId + "  toolName" + usetool.GetToolInfo().ToolName);
        if (usetool.ToolId >= 13 && usetool.ToolId <= 15)
        {
            // An HP tool on a plant whose Hp already equals HpMax is refused with "@window045"
            // before anything is sent.
            if (org.Hp == org.HpMax)
            {
                string errorStr= GameManager.GetInstance().LanguageManager.GetLanguageByName("@window045");
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(errorStr);
                return;
            }
            if (!strenthFaWinContr.isNeedRemind)
            {
                chooseBtn = StrenthFactotyBtn.plantAddHp;
                GameManager.GetInstance().OrganismManager.RefreshOrgHp(org.Id, usetool.ToolId, OnLoadingSuccessEvent, OnLoadingFailEvent);
                return;
            }
            else if (strenthFaWinContr.isNeedRemind)
            {
                OptionWindow message = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
                // The confirm text for the HP tools is the tool's own ToolUseCondition. The item
                // icon is hidden in every confirm window this method opens.
                message.InitOptionWindow(usetool.GetToolInfo().ToolUseCondition, null, null, true, false);
                message.ItemIcon.gameObject.SetActive(false);
                message.OnClickOkEvent = delegate()
                {
                    chooseBtn = StrenthFactotyBtn.plantAddHp;
                    GameManager.GetInstance().OrganismManager.RefreshOrgHp(org.Id, usetool.ToolId, OnLoadingSuccessEvent, OnLoadingFailEvent);
                };
                message.OnRemindChooseChangeEvent = CancleRemind;
            }
        }
        // ImpoveOrganismQuality takes the tool id by ref, so a local copy is passed instead of the
        // property.
        if (usetool.ToolId == 16 || usetool.GetToolInfo().ToolType >= 33 && usetool.GetToolInfo().ToolType <= 35)
        {
            if (!strenthFaWinContr.isNeedRemind)
            {
                chooseBtn = StrenthFactotyBtn.qualityAdd;
                int toolId = usetool.ToolId;
                GameManager.GetInstance().OrganismManager.ImpoveOrganismQuality(org.Id, ref toolId, OnLoadingSuccessEvent, OnLoadingFailEvent);
                return;
            }
            else if (strenthFaWinContr.isNeedRemind)
            {
                OptionWindow message = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
                message.InitOptionWindow(GameManager.GetInstance().LanguageManager.GetLanguageByName("@window041", "品质刷新书"), null, null, true, false);
                message.ItemIcon.gameObject.SetActive(false);
                message.OnClickOkEvent = delegate()
                {
                    chooseBtn = StrenthFactotyBtn.qualityAdd;
                    int toolId = usetool.ToolId;
                    GameManager.GetInstance().OrganismManager.ImpoveOrganismQuality(org.Id, ref toolId, OnLoadingSuccessEvent, OnLoadingFailEvent);
                };

                message.OnRemindChooseChangeEvent = CancleRemind;
            }
        }

        // Growth tools confirm with "@window040" plus a literal label; OK sends RefreshOrgMature,
        // which takes only the plant id.
        if (usetool.ToolId == 17)
        {
            if (!strenthFaWinContr.isNeedRemind)
            {
                chooseBtn = StrenthFactotyBtn.grouthAdd;
                GameManager.GetInstance().OrganismManager.RefreshOrgMature(org.Id, OnLoadingSuccessEvent, OnLoadingFailEvent);
                return;
            }
            else if (strenthFaWinContr.isNeedRemind)
            {
                OptionWindow message = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
                message.InitOptionWindow(GameManager.GetInstance().LanguageManager.GetLanguageByName("@window040", "成长刷新书"), null, null, true, false);
                message.ItemIcon.gameObject.SetActive(false);
                message.OnClickOkEvent = delegate()
                {
                    chooseBtn = StrenthFactotyBtn.grouthAdd;
                    GameManager.GetInstance().OrganismManager.RefreshOrgMature(org.Id, OnLoadingSuccessEvent, OnLoadingFailEvent);
                };
                message.OnRemindChooseChangeEvent = CancleRemind;
            }
        }

        // Skill books must pass two gates. The book must be among FindLearnSkillBook's results for
        // this plant ("@window033" otherwise), and the plant must not already hold a skill of the
        // same group ("@window032" otherwise).
        if (usetool.GetToolInfo().ToolType == 5)
        {
            List<MyToolInfo> learnSkillBookList= GameManager.GetInstance().WareHouseManager.FindLearnSkillBook(org);
            if (!IsInSkillBooks(usetool,learnSkillBookList))
            {
                string noticeStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window033");
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(noticeStr);
                return;
            }
            if (IsOrgSkill(org, usetool))
            {
                string noticeStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window032");
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(noticeStr);
                return;
            }

            // The skill taught by the book is found through the tool's ToolLotteryName; its
            // touch_off value decides the next branch.
            SkillInfo si = GameManager.GetInstance().OrganismManager.GetSkillInfoByToollottery_name(usetool.GetToolInfo().ToolLotteryName);

            // If the plant already has a skill with touch_off 2 and the new skill also has
            // touch_off 2, the player first picks a skill to drop in a Main-mode
            // ForgetSkillWindow. Otherwise, a plant whose skill count equals its quality's
            // CanLearnSkillNum (for example 3 of 3) gets an Assit-mode window. In every other case
            // the skill is learned directly.
            if (OrgHasActive(org) && si.touch_off == 2)
            {
                ForgetSkillWindow win = GameManager.GetInstance().NGUIManager.OpenWindow<ForgetSkillWindow>("ForgetSkillWindow");
                win.initWindow(org, ForgetSkillType.Main);
                // Dropping a skill chains two requests. This one sends RemoveOrgSkill under
                // removeSkill, and the handler for that reply then sends LearnSkill with the same
                // tool.
                win.OnClickOkEvent = delegate(object obj)
                {
                    SkillInfo sk = obj as SkillInfo;
                    forgetSkill = sk;
                    chooseBtn = StrenthFactotyBtn.removeSkill;
                    GameManager.GetInstance().OrganismManager.RemoveOrgSkill(org.Id, sk.id, OnLoadingSuccessEvent, OnLoadingFailEvent);
                };
            }
            else if (org.GetOrgSkillInfoList() != null && org.GetOrgSkillInfoList().Count != 0 && org.GetOrgSkillInfoList().Count == GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).CanLearnSkillNum)
            {
                ForgetSkillWindow win = GameManager.GetInstance().NGUIManager.OpenWindow<ForgetSkillWindow>("ForgetSkillWindow");
                win.initWindow(org, ForgetSkillType.Assit);
                win.OnClickOkEvent = delegate(object obj)
                {
                    SkillInfo sk = obj as SkillInfo;
                    forgetSkill = sk;
                    chooseBtn = StrenthFactotyBtn.removeSkill;
                    // A null pick in Assit mode is logged and nothing is sent, but forgetSkill and
                    // chooseBtn have already been set above.
                    if (sk == null)
                    {
                        UnityEngine.Debug.LogError("skill is null");
                        return;
                    }
                    GameManager.GetInstance().OrganismManager.RemoveOrgSkill(org.Id, sk.id, OnLoadingSuccessEvent, OnLoadingFailEvent);
                };
            }
            else
            {
                    chooseBtn = StrenthFactotyBtn.learnSkill;
                    GameManager.GetInstance().OrganismManager.LearnSkill(org.Id, usetool.ToolId, OnLoadingSuccessEvent, OnLoadingFailEvent);
            }
        }

        // For strengthening, the confirm window takes its title from "@window125" with the tool
        // name and its body from ToolUseResult.
        if (usetool.GetToolInfo().ToolType >= 27 && usetool.GetToolInfo().ToolType <= 31)
        {
            if (!strenthFaWinContr.isNeedRemind)
            {
                chooseBtn = StrenthFactotyBtn.attrStrenth;
                GameManager.GetInstance().OrganismManager.StrengthenOrgansim(org.Id, usetool.ToolId, OnLoadingSuccessEvent, OnLoadingFailEvent);
                return;
            }
            else if (strenthFaWinContr.isNeedRemind)
            {
                OptionWindow message = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
                string titleStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window125", usetool.GetToolInfo().ToolName);
                string messageStr = usetool.GetToolInfo().ToolUseResult;
                message.InitOptionWindow(titleStr, messageStr, null, true, false);
                message.ItemIcon.gameObject.SetActive(false);
                message.OnClickOkEvent = delegate()
                {
                    chooseBtn = StrenthFactotyBtn.attrStrenth;
                    GameManager.GetInstance().OrganismManager.StrengthenOrgansim(org.Id, usetool.ToolId, OnLoadingSuccessEvent, OnLoadingFailEvent);
                };
                message.OnRemindChooseChangeEvent = CancleRemind;
            }
        }

    }

    private void exchangHandle(MyToolInfo usetool, StrenthFactotyBtn btnType)
    {
        List<ToolExchangeInfo.ExchangeList> exchangeList = GameManager.GetInstance().ToolExchangeManager.GetToolExchangeInfoByToolId(strenthFaWinContr.chooseToolList[0].ToolId).ExchangeToolList;
        if (btnType == StrenthFactotyBtn.exchangeTool1)
        {
            Texture2D texture = GameManager.GetInstance().ToolManager.GetIconByToolID(exchangeList[0].Pid);
            if (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId).ToolAmount < exchangeList[0].ExchangeAmount)
            {
                string noticeStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory13");
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(noticeStr);
                return;
            }
            OptionDialogWindow dig = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
            if (dig != null)
            {
                // The dialog limit is the integer quotient of the stock by ExchangeAmount; for
                // example, 25 held at 10 each allows 2. Button one divides usetool.ToolAmount,
                // while button two rereads the warehouse amount.
                int i = usetool.ToolAmount / exchangeList[0].ExchangeAmount;
                string toolName = GameManager.GetInstance().ToolManager.GetToolInfoByID(exchangeList[0].Pid).ToolName;
                dig.InitOptionDialogWindow(OptionDialogWindowUseType.UseForExchange, toolName, i, 1, 1, MoneyType.GoldRoll, 0, texture);
                // The confirmed count is saved into exchangeGoods1Num before the request, so the
                // success branch can compute the cost from it.
                dig.OnClickSureEvent += delegate(int count)
                {
                    exchangeGoods1Num = count;
                    chooseBtn = StrenthFactotyBtn.exchangeTool1;
                    GameManager.GetInstance().ShopManager.BuyGoodsById(exchangeList[0].MerchandiseId, count, OnLoadingFailEvent, OnLoadingSuccessEvent);

                };
            }
        }
        if (btnType == StrenthFactotyBtn.exchangeTool2)
        {
            Texture2D texture = GameManager.GetInstance().ToolManager.GetIconByToolID(exchangeList[1].Pid);
            // Button two's stock check requires the sum of both entries' ExchangeAmount; for
            // example, 10 and 20 need at least 30 held.
            if (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId).ToolAmount < exchangeList[0].ExchangeAmount + exchangeList[1].ExchangeAmount)
            {
                string noticeStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory13");
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(noticeStr);
                return;
            }

            OptionDialogWindow dig = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
            if (dig != null)
            {
                int i = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(usetool.ToolId).ToolAmount / exchangeList[1].ExchangeAmount;
                string toolName = GameManager.GetInstance().ToolManager.GetToolInfoByID(exchangeList[1].Pid).ToolName;
                dig.InitOptionDialogWindow(OptionDialogWindowUseType.UseForExchange, toolName, i, 1, 1, MoneyType.GoldRoll, 0, texture);
                dig.OnClickSureEvent += delegate(int count)
                {
                    exchangeGoods2Num = count;
                    chooseBtn = StrenthFactotyBtn.exchangeTool2;
                    GameManager.GetInstance().ShopManager.BuyGoodsById(exchangeList[1].MerchandiseId, count, OnLoadingFailEvent, OnLoadingSuccessEvent);

                };
            }
        }
    }
    #endregion
    #region Refresh

    /// <summary>
    /// One success callback serves every request sent here. The branch that runs depends on
    /// chooseBtn at reply time, and obj's type follows from it: ImproveChangeOrganismNetData for
    /// evolve, quality, growth and skill replies, an int for one-key prices, an HP value for
    /// healing, StrengthenOrgNetData for strengthening and SynthesisOrgNetData for merging.
    /// </summary>
    private void OnLoadingSuccessEvent(object obj)
    {
        switch (chooseBtn)
        {
            case StrenthFactotyBtn.evolveBtn1:
            case StrenthFactotyBtn.evolveBtn2:
                ImproveChangeOrganismNetData data1 = obj as ImproveChangeOrganismNetData;
                string str = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window059", GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(data1.org.pid).Name, string.Empty, string.Empty, string.Empty, string.Empty);
                PlantInfoChangeWin win = GameManager.GetInstance().NGUIManager.OpenWindow<PlantInfoChangeWin>("PlantChangeWindow");
                win.initWindow(strenthFaWinContr.chooseOrgList[0], obj, GetBackOrgType.improveChangeOrganismNetData, str, false, false, null);
                // initEvolvePanel clears the slots before RefreshEvolve runs; the result window
                // has already been given chooseOrgList[0].
                initEvolvePanel();
                RefreshEvolve(obj);
                break;
            case StrenthFactotyBtn.oneKeyCost1:
                    // The reply is the price in RMB_count units. With reminders off, the check and
                    // the spend happen at once. With reminders on, a confirm window shows the
                    // price and plant name and repeats the check on OK. Example: with 120 held, a
                    // price of 50 leaves 70 and sends the request; a price of 150 shows a banner
                    // and sends nothing.
                    int onekeyEvolutionCost=(int)obj;
                    oneKeyCost = onekeyEvolutionCost;
                    if (!strenthFaWinContr.isNeedRemind)
                    {
                        if (GameManager.GetInstance().PlayerManager.playerInfo.RMB_count < onekeyEvolutionCost)
                        {

                            string noticeStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory09");
                            GameManager.GetInstance().NGUIManager.CreateErrorBanner(noticeStr);
                        }
                        else 
                        {
                            // RMB_count is lowered locally before the evolution request is sent.
                            // chooseBtn moves to oneKeyBtn1 so that the reply is handled by the
                            // oneKeyBtn branch.
                            GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= onekeyEvolutionCost;
                            chooseBtn = StrenthFactotyBtn.oneKeyBtn1;
                            OrganismsInfo org = strenthFaWinContr.chooseOrgList[0];
                            int RouteId = org.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].RouteId;
                            GameManager.GetInstance().OrganismManager.EvolutionOrgansim(org.Id, RouteId, true,
                                OnLoadingSuccessEvent, OnLoadingFailEvent);
                        }
                    }
                    else 
                    {
                        OptionWindow message = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
                        string orgName = strenthFaWinContr.chooseOrgList[0].GetOrganismBaseInfo().Name;
                        string russStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory01", obj.ToString(), orgName);
                        message.InitOptionWindow(russStr, null, null, true, false);
                        // New players get an "Evolve costMoney sureBtn" message when the confirm
                        // window opens; route two does not send it.
                        if (GameManager.GetInstance().PlayerManager.playerInfo.is_new==1)
                        {
                            NGUIMessage msg = new NGUIMessage();
                            msg.ExtralMessage = "Evolve costMoney sureBtn";
                            GameManager.GetInstance().WindowEventManager.DispatchMessage(msg);
                        }
                        
                        
                        message.ItemIcon.gameObject.SetActive(false);
                        message.OnClickOkEvent=delegate(){
                            if (GameManager.GetInstance().PlayerManager.playerInfo.RMB_count < onekeyEvolutionCost)
                            {

                                string noticeStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory24");
                                GameManager.GetInstance().NGUIManager.CreateErrorBanner(noticeStr);
                            }
                            else
                            {
                                GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= onekeyEvolutionCost;
                                chooseBtn = StrenthFactotyBtn.oneKeyBtn1;
                                OrganismsInfo org = strenthFaWinContr.chooseOrgList[0];
                                int RouteId = org.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].RouteId;
                                GameManager.GetInstance().OrganismManager.EvolutionOrgansim(org.Id, RouteId, true,
                                    OnLoadingSuccessEvent, OnLoadingFailEvent);
                            }
                        };
                        message.OnRemindChooseChangeEvent = CancleRemind;
                    }
                    break;
            // Route two counterpart: it uses index 1 of the route list and oneKeyBtn2, and does
            // not store the price in oneKeyCost.
            case StrenthFactotyBtn.oneKeyCost2:
                    int onekeyEvolutionCost2=(int)obj;
                     if (!strenthFaWinContr.isNeedRemind)
                    {
                        if (GameManager.GetInstance().PlayerManager.playerInfo.RMB_count < onekeyEvolutionCost2)
                        {

                            string noticeStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory09");
                            GameManager.GetInstance().NGUIManager.CreateErrorBanner(noticeStr);
                        }
                        else 
                        {
                            GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= onekeyEvolutionCost2;
                            chooseBtn = StrenthFactotyBtn.oneKeyBtn2;
                            OrganismsInfo org = strenthFaWinContr.chooseOrgList[0];
                            int RouteId = org.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].RouteId;
                            GameManager.GetInstance().OrganismManager.EvolutionOrgansim(org.Id, RouteId, true,
                                OnLoadingSuccessEvent, OnLoadingFailEvent);
                        }
                    }
                    else
                    {
                        OptionWindow message = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
                        string orgName = strenthFaWinContr.chooseOrgList[0].GetOrganismBaseInfo().Name;
                        string russStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory01", obj.ToString(), orgName);
                        message.InitOptionWindow(russStr, null, null, true, false);
                        message.ItemIcon.gameObject.SetActive(false);
                        message.OnClickOkEvent=delegate(){
                            if (GameManager.GetInstance().PlayerManager.playerInfo.RMB_count < onekeyEvolutionCost2)
                            {

                                string noticeStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory24");
                                GameManager.GetInstance().NGUIManager.CreateErrorBanner(noticeStr);
                            }
                            else
                            {
                                GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= onekeyEvolutionCost2;
                                chooseBtn = StrenthFactotyBtn.oneKeyBtn2;
                                OrganismsInfo org = strenthFaWinContr.chooseOrgList[0];
                                int RouteId = org.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].RouteId;
                                GameManager.GetInstance().OrganismManager.EvolutionOrgansim(org.Id, RouteId, true,
                                    OnLoadingSuccessEvent, OnLoadingFailEvent);
                            }
                        };
                        message.OnRemindChooseChangeEvent = CancleRemind;
                    }
                break;
            case StrenthFactotyBtn.oneKeyBtn1:
            case StrenthFactotyBtn.oneKeyBtn2:
                    // Shows the evolved plant. For new players an "Evolve success" message goes
                    // out at once, and "Evolve success sureBtn" goes out when the result window's
                    // OK is pressed.
                    ImproveChangeOrganismNetData data = obj as ImproveChangeOrganismNetData;
                    string str1 = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window059", GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(data.org.pid).Name, string.Empty, string.Empty, string.Empty, string.Empty);
                    PlantInfoChangeWin win1 = GameManager.GetInstance().NGUIManager.OpenWindow<PlantInfoChangeWin>("PlantChangeWindow");
                    win1.initWindow(strenthFaWinContr.chooseOrgList[0], obj, GetBackOrgType.improveChangeOrganismNetData, str1, false, false, null);
                    win1.OnClickOkEvent=delegate(){
                        if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)
                        {
                            NGUIMessage msg = new NGUIMessage();
                            msg.ExtralMessage = "Evolve success sureBtn";
                            GameManager.GetInstance().WindowEventManager.DispatchMessage(msg);
                        }
                    };
                    if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)
                    {
                        NGUIMessage msg = new NGUIMessage();
                        msg.ExtralMessage = "Evolve success";
                        GameManager.GetInstance().WindowEventManager.DispatchMessage(msg);
                    }
                    
                    // The slots are cleared before RefreshOneEvolve updates the warehouse and the
                    // controller.
                    initEvolvePanel();
                    RefreshOneEvolve(obj);
                    
                break;
            // The reply's text is the new HP. If it matches HpMax as text, the "@window027"
            // full-health message is used; otherwise "@window026" is shown followed by the value.
            case StrenthFactotyBtn.plantAddHp:
                string titileStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window025");
                string newHp = obj.ToString();
                OrganismsInfo orgInfo = strenthFaWinContr.chooseOrgList[0];
                if (orgInfo.HpMax == newHp)
                {
                    string orgTitle = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window027", orgInfo.GetOrganismBaseInfo().Name);
                    GameManager.GetInstance().NGUIManager.OpenWindow<PlantInfoChangeWin>("PlantChangeWindow").initWindowLabel(orgInfo, titileStr, orgTitle);
                }
                else
                {
                    string orgTitle = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window026", orgInfo.GetOrganismBaseInfo().Name);
                    GameManager.GetInstance().NGUIManager.OpenWindow<PlantInfoChangeWin>("PlantChangeWindow").initWindowLabel(orgInfo, titileStr, orgTitle + newHp);
                }

                RefreshHp(obj);
                break;
            // Quality and growth both open the result window with the chosen tool; the two boolean
            // arguments mark which of the two it is.
            case StrenthFactotyBtn.qualityAdd:
                string str4 = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window061", strenthFaWinContr.chooseOrgList[0].GetOrganismBaseInfo().Name);
                GameManager.GetInstance().NGUIManager.OpenWindow<PlantInfoChangeWin>("PlantChangeWindow").initWindow(strenthFaWinContr.chooseOrgList[0], obj, GetBackOrgType.improveChangeOrganismNetData, str4, true,false,strenthFaWinContr.chooseToolList[0]);
                RefreshQuality(obj);
                break;
            case StrenthFactotyBtn.grouthAdd:
                string str3 = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window060", strenthFaWinContr.chooseOrgList[0].GetOrganismBaseInfo().Name);
                GameManager.GetInstance().NGUIManager.OpenWindow<PlantInfoChangeWin>("PlantChangeWindow").initWindow(strenthFaWinContr.chooseOrgList[0], obj, GetBackOrgType.improveChangeOrganismNetData, str3,false,true,strenthFaWinContr.chooseToolList[0]);
                RefreshMature(obj);
                break;
            // Copies the returned plant data into the warehouse entry before
            // LearnSkillRefreshHandle consumes the book.
            case StrenthFactotyBtn.learnSkill:
                string titile = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window028");
                GameManager.GetInstance().NGUIManager.OpenWindow<PlantInfoChangeWin>("PlantChangeWindow").initWindowLabel(strenthFaWinContr.chooseOrgList[0], GetBackOrgType.improveChangeOrganismNetData, obj, strenthFaWinContr.chooseToolList[0], titile);
                OrganismsInfo orgNew = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(strenthFaWinContr.chooseOrgList[0].Id);
                ImproveChangeOrganismNetData skillData = obj as ImproveChangeOrganismNetData;
                orgNew.ChangeOrganismInfo(skillData.org);
                LearnSkillRefreshHandle(learnSkill);
                break;
            // Reply to RemoveOrgSkill. chooseBtn is switched to learnSkill and LearnSkill is sent
            // before the forgotten skill is removed locally, so the learn reply lands in the
            // learnSkill branch.
            case StrenthFactotyBtn.removeSkill:
                chooseBtn = StrenthFactotyBtn.learnSkill;
                GameManager.GetInstance().OrganismManager.LearnSkill(strenthFaWinContr.chooseOrgList[0].Id, strenthFaWinContr.chooseToolList[0].ToolId, OnLoadingSuccessEvent, OnLoadingFailEvent);
                SkillForgetRefreshHandle(forgetSkill);
                break;
            case StrenthFactotyBtn.attrStrenth:
                GameManager.GetInstance().NGUIManager.OpenWindow<PlantInfoChangeWin>("PlantChangeWindow").initWindow(strenthFaWinContr.chooseOrgList[0], obj, GetBackOrgType.strengthenOrgNetData,string.Empty,false,false,strenthFaWinContr.chooseToolList[0]);
                AttrStreRefreshHandle(obj);
                break;
            // Rereads the exchange list for the chosen tool, reports exchangeGoods1Num of the
            // target in a banner, and applies the trade locally. Example: with ExchangeAmount 10
            // and a count of 3, 30 source tools go out and 3 targets come in.
            case StrenthFactotyBtn.exchangeTool1:
                List<ToolExchangeInfo.ExchangeList> exchangeList1 = GameManager.GetInstance().ToolExchangeManager.GetToolExchangeInfoByToolId(strenthFaWinContr.chooseToolList[0].ToolId).ExchangeToolList;
                string name1 = GameManager.GetInstance().ToolManager.GetToolInfoByID(exchangeList1[0].Pid).ToolName;
                string str5 = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window049", exchangeGoods1Num.ToString(), name1);
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(str5);
                PlantExchangeRefreshHandle(strenthFaWinContr.chooseToolList[0].ToolId, exchangeList1[0].ExchangeAmount * exchangeGoods1Num, exchangeList1[0].Pid, exchangeGoods1Num);
                break;
            case StrenthFactotyBtn.exchangeTool2:
                List<ToolExchangeInfo.ExchangeList> exchangeList2 = GameManager.GetInstance().ToolExchangeManager.GetToolExchangeInfoByToolId(strenthFaWinContr.chooseToolList[0].ToolId).ExchangeToolList;
                string name2 = GameManager.GetInstance().ToolManager.GetToolInfoByID(exchangeList2[1].Pid).ToolName;
                string str6 = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window049", exchangeGoods2Num.ToString(), name2);
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(str6);
                PlantExchangeRefreshHandle(strenthFaWinContr.chooseToolList[0].ToolId, exchangeList2[1].ExchangeAmount * exchangeGoods2Num, exchangeList2[1].Pid, exchangeGoods2Num);
                break;

            // The result window shows the main plant from the merge slot; PlantSysRefreshHandle
            // then applies the new stats and consumes the inputs.
            case StrenthFactotyBtn.plantcompoundButton:
                GameManager.GetInstance().NGUIManager.OpenWindow<PlantInfoChangeWin>("PlantChangeWindow").initWindow(comMainPlant.GetComponent<PlantCompoundPbtn>().orgInfo, obj, GetBackOrgType.synthesisOrgNetData,string.Empty,false,false,strenthFaWinContr.chooseToolList[0]);
                PlantSysRefreshHandle(obj);
                break;


        }
    }
    /// <summary>
    /// Every failed request ends here and is only logged; chooseBtn keeps its value.
    /// </summary>
    private void OnLoadingFailEvent(object obj)
    {
        UnityEngine.Debug.LogError("后台通信失败");
    }

    #endregion

    /// <summary>
    /// Hides all four tab panels; each tab handler calls this before showing its own panel.
    /// </summary>
    public void DisableMenuTagPanel()
    {
        evolvePanel.SetActive(false);
        strenthPanel.SetActive(false);
        exchangePanel.SetActive(false);
        plantCompoundPanel.SetActive(false);
    }

    /// <summary>
    /// Resets the tint to opaque white, loads the texture from Resources at the given path and
    /// forces the local scale to 82 by 100, so that placeholders and icons share one size.
    /// </summary>
    public void ChangeTexture(UITexture texture, string path)
    {
        texture.color = new Color32(255, 255, 255, 255);
        texture.mainTexture = UnityEngine.Resources.Load(path) as UnityEngine.Texture2D;
        texture.transform.localScale = new UnityEngine.Vector3(82, 100, 1);
    }

    /// <summary>
    /// The cast to UnityEngine.Object makes the null test use Unity's equality, so a destroyed
    /// component also returns early. Textures named "ico" anywhere below the root get the tool
    /// placeholder, and labels named "toolNum" are cleared.
    /// </summary>
    public void ChangeToolIcoAndNum<T>(T root) where T : Component
    {
        if ((UnityEngine.Object)root == null)
        {
            return;
        }
        UITexture[] TextureComponentList = root.gameObject.GetComponentsInChildren<UITexture>();
        foreach (UITexture tealTecture in TextureComponentList)
        {
            if (tealTecture.gameObject.name == "ico")
            {
                ChangeTexture(tealTecture, path + toolPName);
            }
        }
        UILabel[] nameLabelList = root.gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in nameLabelList)
        {
            if (label.name == "toolNum")
            {
                label.text = string.Empty;
            }
        }

    }

    /// <summary>
    /// Previews how much the main plant gains from a merge. Each stat is first divided by 1 + soul
    /// level × 3/100 to remove the soul bonus and is then rounded; for example, 1300 at soul 10
    /// gives 1000. The gain is the assistant's base value times a coefficient (Pow of assistant
    /// over main, capped at 1) times a scroll factor. Very large stats use a damping factor instead
    /// of the coefficient.
    /// </summary>
    public void showComposeInfo(OrganismsInfo MainOrg,OrganismsInfo AssistOrg,MyToolInfo tool)
    {
        string titileStr = MainOrg.GetOrganismBaseInfo().Name;
        decimal addPoint = 0m;
        // num is the shown scroll count; every extra scroll raises the scroll factor.
        decimal num = Convert.ToDecimal(comScrouseNum.text);
        string attributesName = string.Empty;
        switch (tool.ToolId)
        {     
            case TOOL_COMP_ATT:
                decimal mainAttL = decimal.Round(Convert.ToDecimal(MainOrg.Attack) / (1+(decimal)MainOrg.GetSoulLevel()*3/100));
                decimal assistAttL = decimal.Round(Convert.ToDecimal(AssistOrg.Attack) / (1+(decimal)AssistOrg.GetSoulLevel()*3/100));
                decimal maxAtt = mainAttL >= assistAttL ? mainAttL : assistAttL;
                // Attack's scroll factor is 0.3 + num × 0.6/20, so 5 scrolls give 0.45. Below
                // 10^19 the coefficient applies: with an assistant value of 1000 and a coefficient
                // of 0.8, round(1000 × 0.8 × 0.45) = 360.
                decimal attComfficent = PVZ_XML_manager.Pow(assistAttL / mainAttL);
                attComfficent = attComfficent >= 1 ? 1 : attComfficent;
                if (maxAtt < 10000000000000000000m)
                {
                    addPoint = decimal.Round(assistAttL * attComfficent * (0.3m + num * 0.6m / 20));
                }
                else
                {
                    // From 10^19 up, the coefficient is dropped and the gain is scaled by 1 −
                    // max/(max + 2×10^20). At max = 2×10^19 that factor is 1 − 1/11, about 0.909.
                    addPoint = decimal.Round(assistAttL * (0.3m + num * 0.6m / 20) * (1 - maxAtt / (maxAtt + 200000000000000000000m)));
                }
                attributesName = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window012");
                break;
            case TOOL_COMP_MISS:
                // Miss, precision and HP use a scroll factor of 0.3 + num/20, so 5 scrolls give
                // 0.55. They switch to damping at 10^20, with 2×10^21 in the denominator.
                decimal mainMissL = decimal.Round(Convert.ToDecimal(MainOrg.Miss) / (1+(decimal)MainOrg.GetSoulLevel()*3/100));
                decimal assistMissL = decimal.Round(Convert.ToDecimal(AssistOrg.Miss) / (1+(decimal)AssistOrg.GetSoulLevel()*3/100));
                decimal maxMiss = mainMissL >= assistMissL ? mainMissL : assistMissL;
                decimal missComfficent = PVZ_XML_manager.Pow(assistMissL / mainMissL);
                missComfficent = missComfficent >= 1 ? 1 : missComfficent;
                if (maxMiss >= 100000000000000000000m)
                {
                    addPoint = decimal.Round(assistMissL * (0.3m + num / 20) * (1 - maxMiss / (maxMiss + 2000000000000000000000m)));
                }
                else
                {
                    addPoint = decimal.Round(assistMissL * missComfficent * (0.3m + num / 20));
                }

                attributesName = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window013");
                break;
            case TOOL_COMP_SPEED:
                // Speed keeps its decimals, ignores the main plant and the coefficient, and uses
                // 0.1 + num/20. Example: Speed 130 at soul 10 with 5 scrolls gives 100 × 0.35 =
                // 35.
                decimal assistSpeedL = Convert.ToDecimal(Convert.ToDecimal(AssistOrg.Speed) / (1 + (decimal)AssistOrg.GetSoulLevel()*3/100));             
                addPoint = assistSpeedL * (0.1m + num / 20);
                attributesName = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window014");
                break;
            case TOOL_COMP_PRE:
                decimal mainPreL = decimal.Round(Convert.ToDecimal(MainOrg.Precision) / (1 + (decimal)MainOrg.GetSoulLevel() * 3 / 100));
                decimal assisPreL = decimal.Round(Convert.ToDecimal(AssistOrg.Precision) / (1 + (decimal)AssistOrg.GetSoulLevel() * 3 / 100));
                decimal maxPre = mainPreL >= assisPreL ? mainPreL : assisPreL;
                decimal preCComfficent = PVZ_XML_manager.Pow(assisPreL / mainPreL);
                preCComfficent = preCComfficent >= 1 ? 1 : preCComfficent;
                if (maxPre >= 100000000000000000000m)
                {
                    addPoint = decimal.Round(assisPreL * (0.3m + num / 20) * (1 - maxPre / (maxPre + 2000000000000000000000m)));
                }
                else
                {
                    addPoint = decimal.Round(assisPreL * preCComfficent * (0.3m + num / 20));
                }
               
                attributesName = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window015");
                break;
            ///////血上限
            case TOOL_COMP_HP:
                decimal mainHpL = decimal.Round(Convert.ToDecimal(MainOrg.HpMax) / (1+(decimal)MainOrg.GetSoulLevel()*3/100));
                decimal assistHpL = decimal.Round(Convert.ToDecimal(AssistOrg.HpMax) / (1+(decimal)AssistOrg.GetSoulLevel()*3/100));
                decimal maxHp = mainHpL >= assistHpL ? mainHpL : assistHpL;
                decimal hpCompfficent =PVZ_XML_manager.Pow(assistHpL / mainHpL);
                hpCompfficent = hpCompfficent >= 1 ? 1 : hpCompfficent;
                if (maxHp >= 100000000000000000000m)
                {
                    addPoint = decimal.Round(assistHpL * (0.30m + num / 20) * (1 -maxHp  / (maxHp + 2000000000000000000000m)));
                }
                else
                {
                    addPoint = decimal.Round(assistHpL * hpCompfficent * (0.3m + num / 20));
                }
                attributesName = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window015");
                break;
        }
        // Restores the main plant's soul bonus. Continuing the attack example at soul 10: 360 ×
        // 1.3 = 468.
        addPoint = addPoint * (1 + (decimal)MainOrg.GetSoulLevel()*3/100);
        // A main plant with GridNum above 1 adds 10% for every stat except speed: 468 becomes
        // 514.8.
        if ((decimal)MainOrg.GetOrganismBaseInfo().GridNum >1&&tool.ToolId!=TOOL_COMP_SPEED)
        {
            addPoint = addPoint*1.10m;
        }
        // The quality scale is 1 + (QualityId − 1) × 0.05, computed in float; QualityId 3 gives
        // 1.1, so 514.8 becomes 566.28. Speed skips this step, so with the main plant also at soul
        // 10 its 35 × 1.3 = 45.5 becomes 46 after rounding up.
        decimal oriQualityScale = Convert.ToDecimal(1f + (MainOrg.QualityId - 1) * 0.05f);
        if (tool.ToolId != TOOL_COMP_SPEED)
        {
            addPoint =addPoint*oriQualityScale;
        }
        // The title joins the main plant's name, the attribute label and the "@window017" suffix.
        titileStr = titileStr +attributesName + GameManager.GetInstance().LanguageManager.GetLanguageByName("@window017");
        comtitleDes.text = titileStr;
        comArtnoticeNum.SetActive(true);
        // The value is rounded up at the end, so 566.28 is shown as 567.
        addPoint = decimal.Ceiling(addPoint);
        comArtnoticeNum.GetComponent<ArtBigNumController>().ShowBigNumber(addPoint.ToString());

    }

    /// <summary>
    /// True when any skill the plant holds shares a group with the skill named by the tool's
    /// ToolLotteryName. A null tool or a null skill list gives false.
    /// </summary>
    private bool IsOrgSkill(OrganismsInfo org , MyToolInfo tool)
    {
        if (org == null)
        {
            UnityEngine.Debug.LogError("植物为空");
        }
        if (tool == null) 
        {
            UnityEngine.Debug.LogError("道具为空");
            return false;
        }
        if (org.GetOrgSkillInfoList() == null)
        {
            UnityEngine.Debug.LogError("植物技能列表为空");
            return false;
        }

        SkillInfo si = GameManager.GetInstance().OrganismManager.GetSkillInfoByToollottery_name(tool.GetToolInfo().ToolLotteryName);
        foreach (SkillInfo s in org.GetOrgSkillInfoList())
        {
            if (s.group == si.group)
            {
                return true;
            }
        }
        return false;
    }
    
   
    /// <summary>
    /// Every tab handler follows the same order: highlight its tab, hide all panels, reset its own
    /// panel, fetch the controller if missing, clear both choose lists, set the menu and button
    /// type, pick the list tab, and rebuild contentBase from the matching list's count. The evolve
    /// tab starts on plants.
    /// </summary>
    public void OnEvolveBtnHandle()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        FouthTapContent.changeTapPage(FouthTapContent.tapButtonList[0]);        
        DisableMenuTagPanel();
        initEvolvePanel();
        if (strenthFaWinContr == null)
        {
            strenthFaWinContr = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        }
        strenthFaWinContr.chooseOrgList.Clear();
        strenthFaWinContr.chooseToolList.Clear();
        evolvePanel.SetActive(true);
        strenthFaWinContr.currentMenuType = StrentthMenuBtnType.evolve;
        strenthFaWinContr.currentButtonType = StrenthButtonType.Org;
        OrgTooltapContent.changeTapPage(OrgTooltapContent.tapButtonList[0]);
        contentBase.InitPageList();
        contentBase.loaded = false;
        contentBase.init(strenthFaWinContr.orgList.Count);
        contentBase.updateAllIndex(strenthFaWinContr.orgList.Count);
      
    }
    /// <summary>
    /// The strengthen tab also starts on plants; its tool list is reached through ToolTagButton.
    /// </summary>
    public void OnStrenBtnHandle()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        FouthTapContent.changeTapPage(FouthTapContent.tapButtonList[1]);
        DisableMenuTagPanel();
        if (strenthFaWinContr == null)
        {
            strenthFaWinContr = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        }
        initStrenthPanel();
        strenthPanel.SetActive(true);
        strenthFaWinContr.chooseOrgList.Clear();
        strenthFaWinContr.chooseToolList.Clear();
        strenthFaWinContr.currentMenuType = StrentthMenuBtnType.strenth;
        strenthFaWinContr.currentButtonType = StrenthButtonType.Org;
        OrgTooltapContent.changeTapPage(OrgTooltapContent.tapButtonList[0]);
        contentBase.InitPageList();
        contentBase.loaded = false;
        contentBase.init(strenthFaWinContr.orgList.Count);
        contentBase.updateAllIndex(strenthFaWinContr.orgList.Count);
        UnityEngine.Debug.LogError("strenthFaWinContr.currentMenuType::::" + strenthFaWinContr.currentMenuType.ToString());
    }
    /// <summary>
    /// The exchange tab starts directly on the exchange tool list, using the second list tab.
    /// </summary>
    public void OnExchangeBtnHandle()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        FouthTapContent.changeTapPage(FouthTapContent.tapButtonList[2]);
        DisableMenuTagPanel();
        exchangePanel.SetActive(true);
        if (strenthFaWinContr == null)
        {
            strenthFaWinContr = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        }
        initExchangPanel();
        
        strenthFaWinContr.chooseOrgList.Clear();
        strenthFaWinContr.chooseToolList.Clear();
        strenthFaWinContr.currentMenuType = StrentthMenuBtnType.exchange;
        strenthFaWinContr.currentButtonType = StrenthButtonType.ExchangeTool;
        OrgTooltapContent.changeTapPage(OrgTooltapContent.tapButtonList[1]);
        contentBase.InitPageList();
        contentBase.loaded = false;
        contentBase.init(strenthFaWinContr.exchangeToolList.Count);
        contentBase.updateAllIndex(strenthFaWinContr.exchangeToolList.Count);
    }

    /// <summary>
    /// The merge tab checks the choose lists for null before clearing them and starts on plants.
    /// </summary>
    public void OnCompoundBtnHandle()
    {

        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        FouthTapContent.changeTapPage(FouthTapContent.tapButtonList[3]);
        DisableMenuTagPanel();
        initPantCompoundPanel();
        if (strenthFaWinContr == null)
        {
            strenthFaWinContr = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        }
        plantCompoundPanel.SetActive(true);
        if (strenthFaWinContr.chooseOrgList != null)
        {
            strenthFaWinContr.chooseOrgList.Clear();
        }

        if (strenthFaWinContr.chooseToolList != null)
        {
            strenthFaWinContr.chooseToolList.Clear();
        }
        strenthFaWinContr.currentMenuType = StrentthMenuBtnType.compound;
        strenthFaWinContr.currentButtonType = StrenthButtonType.Org;
        OrgTooltapContent.changeTapPage(OrgTooltapContent.tapButtonList[0]);
        contentBase.InitPageList();
        contentBase.loaded = false;
        contentBase.init(strenthFaWinContr.orgList.Count);
        contentBase.updateAllIndex(strenthFaWinContr.orgList.Count);
        
    }



    /// <summary>
    /// After a merge, removes the shown number of ScrollId scrolls (with a banner if that removal
    /// fails), one of the chosen tool and the assistant plant from the warehouse. The main plant's
    /// five stats are overwritten with the reply's values.
    /// </summary>
    private void PlantSysRefreshHandle(object obj)
    {
        if (!GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(ScrollId, int.Parse(comScrouseNum.text)))
        {
            GameManager.GetInstance().NGUIManager.CreateErrorBanner("删除道具不成功");
        }
        GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId, 1);
        GameManager.GetInstance().WareHouseManager.RemoveOrgFromWareHouse(comAssisPlant.GetComponent<PlantCompoundPbtn>().orgInfo.Id);

        OrganismsInfo mainOrg = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(comMainPlant.GetComponent<PlantCompoundPbtn>().orgInfo.Id);
        SynthesisOrgNetData netData = obj as SynthesisOrgNetData;
        mainOrg.HpMax = netData.hp;
        mainOrg.Attack = netData.attack;
        mainOrg.Precision = netData.precision;
        mainOrg.Miss = netData.miss;
        mainOrg.Speed = netData.speed;
        scrollNumInWH -= int.Parse(comScrouseNum.text);

        // Resetting the tab reads the scroll stock from the warehouse again; the controller then
        // refreshes its lists and clears its selection.
        initPantCompoundPanel();
        strenthFaWinContr.RefreshData();
        strenthFaWinContr.RefreshContentInfo();
        strenthFaWinContr.ClearCtrlChooseList();
    }
    /// <summary>
    /// Applies an exchange locally: costNum of the source tool goes out and AimToolNum of the
    /// target comes in. The controller receives costNum so it can update its button display.
    /// </summary>
    private void PlantExchangeRefreshHandle(int toolId, int costNum, int AimToolId, int AimToolNum)
    {
        GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(toolId, costNum);
        GameManager.GetInstance().WareHouseManager.AddTool(AimToolId, AimToolNum);
        strenthFaWinContr.RefreshData();
        strenthFaWinContr.RefreshBtnEchTool(costNum);
        initExchangPanel();
    }
    /// <summary>
    /// Overwrites the warehouse plant's five stats with the strengthen reply and uses up one of the
    /// chosen tool before refreshing the lists and clearing the tab.
    /// </summary>
    private void AttrStreRefreshHandle(object obj)
    {
        StrengthenOrgNetData netData = obj as StrengthenOrgNetData;
        OrganismsInfo orgInfo = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(strenthFaWinContr.chooseOrgList[0].Id);
        orgInfo.HpMax = netData.hp;
        orgInfo.Attack = netData.attack;
        orgInfo.Precision = netData.precision;
        orgInfo.Speed = netData.speed;
        orgInfo.Miss = netData.miss;
        GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId, 1);
        strenthFaWinContr.RefreshData();
        strenthFaWinContr.RefreshContenBtnShow();
        initStrenthPanel();
    }
    /// <summary>
    /// Drops the forgotten skill's id from the warehouse plant and puts that same object into the
    /// choose list and sPlant, so later steps see the shortened list.
    /// </summary>
    private void SkillForgetRefreshHandle(SkillInfo abandonedSkill)
    {
        OrganismsInfo orgInfo = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(strenthFaWinContr.chooseOrgList[0].Id);
        orgInfo.SkillIdList.Remove(abandonedSkill.id);
        strenthFaWinContr.chooseOrgList[0] = orgInfo;
        sPlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo = orgInfo;
        strenthFaWinContr.RefreshData();

    }

    /// <summary>
    /// Consumes one skill book and points sPlant at the warehouse plant, whose data the learnSkill
    /// branch updated just before this call.
    /// </summary>
    private void LearnSkillRefreshHandle(SkillInfo obtainSkill)
    {
        OrganismsInfo orgInfo = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(strenthFaWinContr.chooseOrgList[0].Id);
        GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId, 1);
        sPlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo = orgInfo;
        strenthFaWinContr.RefreshData();
        strenthFaWinContr.RefreshContenBtnShow();
    }
    /// <summary>
    /// Applies the growth reply to both the chosen plant and the warehouse entry, then removes one
    /// of tool 17, the id that selects this path in compoundHandle.
    /// </summary>
    private void RefreshMature(object obj)
    {
        OrganismsInfo orgInfo = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(strenthFaWinContr.chooseOrgList[0].Id);
        ImproveChangeOrganismNetData netData = obj as ImproveChangeOrganismNetData;
        strenthFaWinContr.chooseOrgList[0].ChangeOrganismInfo(netData.org);
        orgInfo.ChangeOrganismInfo(netData.org);
        GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(17, 1);
        strenthFaWinContr.RefreshData();
        strenthFaWinContr.RefreshContenBtnShow();
    }
    /// <summary>
    /// Same steps as RefreshMature, but removes one of the chosen tool instead of a fixed id.
    /// </summary>
    private void RefreshQuality(object obj)
    {
        OrganismsInfo orgInfo = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(strenthFaWinContr.chooseOrgList[0].Id);
        ImproveChangeOrganismNetData netData = obj as ImproveChangeOrganismNetData;
        strenthFaWinContr.chooseOrgList[0].ChangeOrganismInfo(netData.org);
        orgInfo.ChangeOrganismInfo(netData.org);
        GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId, 1);
        strenthFaWinContr.RefreshData();
        strenthFaWinContr.RefreshContenBtnShow();
    }
    /// <summary>
    /// The reply's text becomes Hp on both the warehouse plant and the chosen plant; one of the
    /// chosen tool is then used up.
    /// </summary>
    private void RefreshHp(object obj)
    {
        OrganismsInfo orgInfo = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(strenthFaWinContr.chooseOrgList[0].Id);
        string newHpMax = obj.ToString();
        orgInfo.Hp = newHpMax;
        UnityEngine.Debug.LogError("The Pre chooseOrgList.Count::::"+strenthFaWinContr.chooseOrgList.Count);
        strenthFaWinContr.chooseOrgList[0].Hp = newHpMax;
        GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId, 1);
        strenthFaWinContr.RefreshData();
        strenthFaWinContr.RefreshContenBtnShow();
    }
    /// <summary>
    /// Pushes the evolved plant into the warehouse, keeps the reply on the controller, removes one
    /// of the route's NeedToolId and switches the plant's base info to the new pid. Gold is lowered
    /// by EvolutionRequireMoney from the evolveInfo stored when the button was pressed.
    /// </summary>
    private void RefreshEvolve(object obj)
    {
        ImproveChangeOrganismNetData netData = obj as ImproveChangeOrganismNetData;
        GameManager.GetInstance().WareHouseManager.UpdateOrgInfoHandle(netData.org);
        strenthFaWinContr.evolve_newOrg = netData;
        int needToolId = strenthFaWinContr.evolveInfo.NeedToolId;
        GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(needToolId, 1);
        OrganismsInfo org = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(netData.org.id);
        
        org.ChangeOrganismBaseInfo(netData.org.pid);
        GameManager.GetInstance().PlayerManager.playerInfo.gold_count -= strenthFaWinContr.evolveInfo.EvolutionRequireMoney;

        strenthFaWinContr.RefreshData();
        strenthFaWinContr.RefreshBtnOrgInfo();
    }
    /// <summary>
    /// One-key version of RefreshEvolve. It also clamps gold at 0, so 300 gold against a 500
    /// requirement leaves 0 rather than −200, and it logs every warehouse plant afterwards.
    /// </summary>
    private void RefreshOneEvolve(object obj)
    {
        ImproveChangeOrganismNetData netData = obj as ImproveChangeOrganismNetData;
        GameManager.GetInstance().WareHouseManager.UpdateOrgInfoHandle(netData.org);
        strenthFaWinContr.evolve_newOrg = netData;
        int needToolId = strenthFaWinContr.evolveInfo.NeedToolId;
        GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(needToolId, 1);
        OrganismsInfo org = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(netData.org.id);

        org.ChangeOrganismBaseInfo(netData.org.pid);
        GameManager.GetInstance().PlayerManager.playerInfo.gold_count -= strenthFaWinContr.evolveInfo.EvolutionRequireMoney;
        if (GameManager.GetInstance().PlayerManager.playerInfo.gold_count < 0) 
        {
            GameManager.GetInstance().PlayerManager.playerInfo.gold_count = 0;
        }
        strenthFaWinContr.RefreshData();
        strenthFaWinContr.RefreshBtnOrgInfo();
        List<OrganismsInfo> allOrgs = GameManager.GetInstance().WareHouseManager.getAllOrgfromWareHouse(true);
        UnityEngine.Debug.LogError("刷新仓库植物数据后植物信息：：：");
        foreach(OrganismsInfo orgI in  allOrgs)
        {
            UnityEngine.Debug.LogError("Org Pid::::"+orgI.Pid+"  Org Name:::::"+orgI.GetOrganismBaseInfo().Name);
        }
    }
    /// <summary>
    /// Returns an empty string when the operation may go ahead, otherwise a message. A target with
    /// the same GridNum passes at once. Otherwise the plant is checked for arena, cross-server
    /// battle, a non-zero GardenID and territory, in that order, and the first match's message is
    /// returned.
    /// </summary>
    private string IsOrgCanOpration(OrganismsInfo org ,int NewOrgPid)
    {
        OrganismsBaseInfo newOrBase = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(NewOrgPid);
        if (org.GetOrganismBaseInfo().GridNum == newOrBase.GridNum)
        {
            return string.Empty;
        }
        int orgId = org.Id;
        if (GameManager.GetInstance().WareHouseManager.CheckOranismIsInArena(orgId) )
        {
            return GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory14");
        }
        if (GameManager.GetInstance().WareHouseManager.CheckOranismIsInCrossServerBattle(orgId))
        {
            return GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory15");
        }
        if (org.GardenID!=0)
        {
            return GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory23");
        }
        if (GameManager.GetInstance().WareHouseManager.CheckOranismIsInTerritory(orgId))
        {
            return GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory17");
        }
        return string.Empty;

    }

    /// <summary>
    /// Returns true as soon as any skill has touch_off equal to 2; a null skill list gives false.
    /// </summary>
    private bool OrgHasActive(OrganismsInfo org)
    {
        if (org.GetOrgSkillInfoList() != null)
        {
            List<SkillInfo> ss = org.GetOrgSkillInfoList();
            foreach (SkillInfo s in ss)
            {
                if (s.touch_off == 2)
                {
                    return true;
                }
            }
        }
        return false;
    }
  
   
}
