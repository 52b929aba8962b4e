/*
 * Drives one icon button in a grid of plant and tool buttons. On a click it fills the preview
 * slots of the controller's window according to the controller's current menu type: evolve,
 * strengthen, compound or exchange. It also updates the controller's chooseOrgList and
 * chooseToolList and shows or hides its own highlight. The button state shared with the rest of
 * the window is the controller's two lists plus the components on the window's slot objects, which
 * several buttons read and overwrite in turn. DoClickEvent has to run before any handler, because
 * it is the only place that assigns strenthWindow, and every slot update goes through that field.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SplantToolButton : NGUI_buttonBase
{
    /// <summary>
    /// Icon image; it is drawn at 0.4 grey while the button is selected and at full white
    /// otherwise.
    /// </summary>
    public UITexture ico;
    /// <summary>
    /// Selection overlay; alpha 1 shows it while selected and alpha 0 hides it.
    /// </summary>
    public UITexture mask;
    /// <summary>
    /// Minimum organism Grade a plant needs before ChoosePlantCompoundHandle accepts it into the
    /// empty main compound slot; it is also passed as the argument of the rejection banner text.
    /// </summary>
    private const int compoundGrade = 160;
    /// <summary>
    /// Set while this button's plant is in a chosen state. The handlers read it to tell a first
    /// click (select) from a repeated click (deselect in compound mode).
    /// </summary>
    public bool plantchoosed;
    /// <summary>
    /// Same role as plantchoosed, but for the tool this button carries.
    /// </summary>
    public bool toolchoosed;

    /// <summary>
    /// Plant this button represents. Together with toolInfo it decides which handlers DoClickEvent
    /// runs; if both are set, both branches run.
    /// </summary>
    public OrganismsInfo orgInfo;
    /// <summary>
    /// Tool this button represents. The selection loops and the exchange and strengthen handlers
    /// read its ToolId.
    /// </summary>
    public MyToolInfo toolInfo;
    public UISprite background;//选择框
    public UIFilledSprite HPBar;
    public UISprite HPBarBack;
    public UILabel toolName;
    public UILabel toolNum;
    /// <summary>
    /// Cached controller. It is looked up lazily in the choose methods and reassigned on every
    /// click, so a later lookup replaces any stale reference.
    /// </summary>
    private StenthFactoryWinContr strenthFaWinContr = null;
    /// <summary>
    /// Window that holds all the preview slots. It is assigned only in DoClickEvent, so the
    /// handlers below depend on a click having happened first.
    /// </summary>
    private StrenthFactoryWin strenthWindow;
    /// <summary>
    /// Up to four child objects that DisableIcoInfo and EnableIcoInfo toggle together; null entries
    /// are skipped.
    /// </summary>
    public GameObject[] ico_InIco = new GameObject[4];

	/// <summary> 
	/// 选中一个 
	/// </summary> 
	public void DoChoose_forChooseOne() {
        // The controller is fetched only when it is not yet cached, so this method also works when
        // called from outside the click path.
        if (strenthFaWinContr == null)
        {
            strenthFaWinContr = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        }
      
        // Single-selection mode: any previously chosen plant must lose its highlight and leave the
        // list before this one is added.
        if (strenthFaWinContr.ChooseOrgList != null && strenthFaWinContr.ChooseOrgList.Count != 0)
        {
            // One entry is the expected size here. A larger list only prints a message, and the
            // loop below still stops after the first entry it matches.
            if (strenthFaWinContr.ChooseOrgList.Count != 1)
            {
                pvz_monobase.print("Error!!");
            }

            // Shared flag that lets the two inner loops and the outer loop all stop as soon as one
            // matching button has been unhighlighted.
            bool unchoosed = false;
            foreach (OrganismsInfo item in strenthFaWinContr.chooseOrgList)
            {
                // Every page of the grid is scanned, and within each page the first pageChildCount
                // children; each child is assumed to carry a SplantToolButton.
                foreach (GameObject pageObj in strenthFaWinContr.strenthFactoryWin.contentBase.pageList)
                {
                    for (int i = 0; i < strenthFaWinContr.strenthFactoryWin.contentBase.pageChildCount; i++)
                    {
                        // Children without plant info, such as tool buttons, are logged and
                        // skipped instead of being compared by Id.
                        if (pageObj.transform.GetChild(i).GetComponent<SplantToolButton>().orgInfo == null)
                        {
                            Debug.LogError("当前植物按钮没有植物信息" + pageObj.transform.GetChild(i).name);
                            continue;
                        }

                        // Buttons are matched by organism Id rather than by reference, so a button
                        // showing the same plant on another page is still found.
                        if (item != null && pageObj.transform.GetChild(i).GetComponent<SplantToolButton>().orgInfo.Id == item.Id)
                        {
                            // Argument 0 clears plantchoosed on the old button and restores its
                            // normal colours.
                            pageObj.transform.GetChild(i).GetComponent<SplantToolButton>().DoUnchoose(0);
                            unchoosed = true;
                            break;
                        }
                    }
                    if (unchoosed)
                    {
                        break;
                    }
                }
                if (unchoosed)
                {
                    break;
                }
            }
            // The list is emptied even when no matching button was found, so at most one plant
            // stays chosen after this method.
            strenthFaWinContr.chooseOrgList.Clear();

        }

        // A null orgInfo or a plant already in the list is not added, which keeps the list free of
        // duplicates.
        if (!strenthFaWinContr.chooseOrgList.Contains(orgInfo)&& orgInfo != null)
        {
            strenthFaWinContr.chooseOrgList.Add(orgInfo);
        }
        // The highlight is applied unconditionally, even when nothing was added to the list.
        mask.color = new Color(1, 1, 1, 1);
        ico.color = new Color(0.4f, 0.4f, 0.4f, 1);
        plantchoosed = true;
    }

    /// <summary> 
    /// 选中一个 
    /// </summary> 
    public void DoChooseTool_forChooseOne()
    {
        // Same lazy controller lookup as in DoChoose_forChooseOne.
        if (strenthFaWinContr == null)
        {
            strenthFaWinContr = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        }
        // Tool counterpart of the single-selection logic above: the previously chosen tool's
        // button is found by ToolId and unhighlighted with type 1, then the list is cleared.
        if (strenthFaWinContr.chooseToolList != null && strenthFaWinContr.ChooseToolList.Count != 0)
        {
            if (strenthFaWinContr.ChooseToolList.Count != 1)
            {
                pvz_monobase.print("Error!!");
            }

            bool unchoosed = false;
            foreach (MyToolInfo item in strenthFaWinContr.chooseToolList)
            {
                foreach (GameObject pageObj in strenthFaWinContr.strenthFactoryWin.contentBase.pageList)
                {
                    for (int i = 0; i < strenthFaWinContr.strenthFactoryWin.contentBase.pageChildCount; i++)
                    {
                        // Buttons carrying no tool, such as plant buttons, are logged and skipped.
                        if (pageObj.transform.GetChild(i).GetComponent<SplantToolButton>().toolInfo == null)
                        {
                            Debug.LogError("当前道具按钮没有道具信息" + pageObj.transform.GetChild(i).name);
                            continue;
                        }

                        if (pageObj.transform.GetChild(i).GetComponent<SplantToolButton>().toolInfo.ToolId == item.ToolId)
                        {
                            pageObj.transform.GetChild(i).GetComponent<SplantToolButton>().DoUnchoose(1);
                            unchoosed = true;
                            break;
                        }
                    }
                    if (unchoosed)
                    {
                        break;
                    }
                }
                if (unchoosed)
                {
                    break;
                }
            }
            // After clearing, chooseToolList holds only what the next statement adds.
            strenthFaWinContr.chooseToolList.Clear();

        }

        if (!strenthFaWinContr.chooseToolList.Contains(toolInfo) || toolInfo != null)
        {
            strenthFaWinContr.chooseToolList.Add(toolInfo);

            Debug.LogError("add........................tool....." + toolInfo.ToolId);
        }
        else
        {
            Debug.LogError("the tool info is null.............");
        }



        // Same selected look as for plants: overlay fully visible and icon dimmed to 0.4.
        mask.color = new Color(1, 1, 1, 1);
        ico.color = new Color(0.4f, 0.4f, 0.4f, 1);
        toolchoosed = true;
    }

	/// <summary> 
	/// 选中一个 
	/// </summary> 
	public void DoChoose_OrgCompound()
	{
       
		// Compound mode allows several plants at once, so unlike DoChoose_forChooseOne the list is
		// not cleared first. It relies on strenthFaWinContr having been set by an earlier click.
		if (!strenthFaWinContr.chooseOrgList.Contains(orgInfo)&& orgInfo != null)
		{
			strenthFaWinContr.chooseOrgList.Add(orgInfo);
		}
		
        
        mask.color = new Color(1, 1, 1, 1);
        ico.color = new Color(0.4f, 0.4f, 0.4f, 1);
        plantchoosed = true;

       
    }

	
	/// <summary>
	/// Reverses DoChoose_OrgCompound: the plant leaves the controller list and the button returns
	/// to its unselected look.
	/// </summary>
	public void DoUnchoose_OrgCompound()
	{

		// List.Remove does nothing when the entry is absent, so calling this for a plant that was
		// never added only resets the visuals.
		strenthFaWinContr.chooseOrgList.Remove(orgInfo);

		
      
        mask.color = new Color(0, 0, 0, 0);
        ico.color = new Color(1, 1, 1, 1);
        plantchoosed = false;

    }
    //点击处理事件
    public override void DoClickEvent()
    {
        // The base class click handling runs first, then a click sound is queued under a fixed
        // sound name.
        base.DoClickEvent();
		GameManager.GetInstance().AudioManager.AddSound("button_normal");

        //处理选中图片的显示与隐藏
        strenthFaWinContr = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        strenthWindow = strenthFaWinContr.strenthFactoryWin;
        
        // The controller records which button was clicked last, so other parts of the window can
        // reach it.
        strenthFaWinContr.chooseOrgToolBtn = this;
        // A button carrying a plant goes to the plant handlers. The two ifs are independent, so a
        // button with both orgInfo and toolInfo runs both paths.
        if (orgInfo != null)
        {
            ChoosePlantHandle();
            // When the plant's Pid is 163 and the player's is_new flag equals 1, a window event
            // message carrying a fixed string is dispatched to the window event manager.
            if (orgInfo.Pid == 163 && GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)
            {
                NGUIMessage strenthTipsmsg1 = new NGUIMessage();
                strenthTipsmsg1.ExtralMessage = "StrenthWin Choose small cat mashroom";
                GameManager.GetInstance().WindowEventManager.DispatchMessage(strenthTipsmsg1);
            }

        }
        if (toolInfo != null)
        {
            ChooseToolHandle();
        }


    }

    private void ChoosePlantHandle()
    {
        if (strenthFaWinContr == null)
        {
            Debug.LogError("控制器为空");
        }

        Debug.LogError(strenthFaWinContr.currentMenuType.ToString());
       
        Debug.LogError("orgInfo.Pid::::" + orgInfo.Pid + "  orgInfo.name::::" + orgInfo.GetOrganismBaseInfo().Name);
        // Routes the click by the controller's current menu. Menu types not listed here, including
        // exchange, do nothing for a plant click.
        switch (strenthFaWinContr.currentMenuType)
        {
            case StrentthMenuBtnType.evolve:
                ChoosePlantEvolveHandle();
                break;
            case StrentthMenuBtnType.strenth:
                ChoosePlantStrenthHandle();
                break;
            
			case StrentthMenuBtnType.compound:
				ChoosePlantCompoundHandle();
				break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fills the evolve panel for this plant. Route slot 1 is built whenever the base info lists
    /// one or two evolutions, and slot 2 only when it lists two. Each slot's button is greyed and
    /// its collider disabled when the plant's grade, the material in the warehouse or the player's
    /// gold falls short.
    /// </summary>
    public void ChoosePlantEvolveHandle()
    {
		//StrenthFactoryEvolveWin框体
		if (!plantchoosed) {
			DoChoose_forChooseOne();
		}

		// Both lock labels start hidden, so only the conditions found below for this plant can
		// show them again.
		strenthWindow.lockofTool1.gameObject.SetActive(false);
		strenthWindow.lockofTool2.gameObject.SetActive(false);
		
		//只有一种进化的植物
		if (orgInfo.GetOrganismBaseInfo().EvolutionsList.size == 1 || orgInfo.GetOrganismBaseInfo().EvolutionsList.size == 2)
		{
			// Route 0 describes the first evolution: the tool it needs, the grade and money it
			// requires, and the target organism Pid.
			OrganismEvolutionRouteInfo org1 = orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0];
			int mat1id = org1.NeedToolId;
			// Warehouse copy of the needed tool; null when the player owns none, which the checks
			// below treat like an amount of 0.
			MyToolInfo mat1 = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(mat1id);
			
			if(mat1 == null)
			{
				Debug.LogError("素材一为空");
			}
			else
			{
				Debug.LogError("mat1 name :"+ mat1.GetToolInfo().ToolName + "  mat1+amount:" + mat1.ToolAmount+"mat1+id"+mat1.ToolId);
			}
			
			// The source plant icon is reset to full white, since a previous selection may have
			// left it greyed.
			strenthWindow.ePlant.color = new Color32(255,255,255,255);
			strenthWindow.ePlant.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(orgInfo.Pid);
			strenthWindow.ePlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo = orgInfo;
            strenthWindow.ePlant.GetComponent<PVZ_buttonEvolve_1>().gridnum1 = orgInfo.GetOrganismBaseInfo().GridNum;
            
			strenthWindow.eMat1.color = new Color32(255,255,255,255);
			strenthWindow.eMat1.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].NeedToolId);
			strenthWindow.eMat1.GetComponent<PVZ_buttonMat>().tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].NeedToolId);
			// Item icons are shown at 95x95, while ChangeTexture resets placeholders to 82x100.
			strenthWindow.eMat1.transform.localScale = new Vector3(95,95,1);
			
			strenthWindow.ePlantEnd1.color = new Color32(255,255,255,255);
			strenthWindow.ePlantEnd1.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].TargetOrganismPid);
			strenthWindow.ePlantEnd1.GetComponent<PVZ_buttonEvolve_2>().org = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].TargetOrganismPid);
			
			// The first evolve button starts enabled and fully coloured; the affordability check
			// below may grey it again.
			strenthWindow.buttons[0].gameObject.SetActive(true);
			strenthWindow.buttons[0].GetComponent<BoxCollider>().enabled = true;
			strenthWindow.buttons[0].transform.FindChild("Background").GetComponent<UISprite>().color = new Color32(255,255,255,255);
			strenthWindow.buttons[0].transform.FindChild("Label").GetComponent<UILabel>().color = new Color(1,1,1);
			
			
			strenthWindow.onebuttons[0].gameObject.SetActive(false);
			
			// The second slot is first reset to placeholder textures with no tool or target. For a
			// plant with two evolutions, the block further down fills it again.
			ChangeTexture(strenthWindow.eMat2,strenthWindow.path + strenthWindow.matPName);
			strenthWindow.eMat2.GetComponent<PVZ_buttonMat>().tool = null;
			
			ChangeTexture(strenthWindow.ePlantEnd2,strenthWindow.path + strenthWindow.plantPName);
			strenthWindow.ePlantEnd2.GetComponent<PVZ_buttonEvolve_2>().org = null;
			
			strenthWindow.buttons[1].gameObject.SetActive(false);
			
			strenthWindow.onebuttons[1].gameObject.SetActive(false);
			
			
			// Any one shortfall disables button 0. Example: Grade 30 against a required 40, with
			// enough gold and the material held, takes only the grade branch below.
			if(orgInfo.Grade < orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].EvolutionRequireGrade
			   || mat1 == null || mat1.ToolAmount == 0
			   || GameManager.GetInstance().PlayerManager.playerInfo.gold_count < orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].EvolutionRequireMoney)
			{
				// Greyed look is colour 110/255 on the background and 0.351 on the label, and the
				// collider is turned off so clicks are ignored.
				strenthWindow.buttons[0].transform.FindChild("Background").GetComponent<UISprite>().color = new Color32(110,110,110,255);
				strenthWindow.buttons[0].transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.351f, 0.351f, 0.351f, 1);
				strenthWindow.buttons[0].GetComponent<BoxCollider>().enabled = false;
				
				// The three checks are not exclusive and each one writes lockofTool1.text, so a
				// later true check overwrites an earlier message. The grade message wins whenever
				// the grade is short.
				if(GameManager.GetInstance().PlayerManager.playerInfo.gold_count < orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].EvolutionRequireMoney)
				{
					strenthWindow.eMat1.color = new Color32(110,110,110,255);
					strenthWindow.ePlantEnd1.color = new Color32(110,110,110,255);
					
                    string needMoney = orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].EvolutionRequireMoney.ToString();
                    string laberlInfo = GameManager.GetInstance().LanguageManager.GetLanguageByName("StrengthFactory10", needMoney);
                   
                    strenthWindow.lockofTool1.text = laberlInfo;
					strenthWindow.lockofTool1.gameObject.SetActive(true);
                    // onebuttons[0] is shown for gold or material shortfalls. The grade check
                    // further down hides it again, so a grade shortfall leaves it hidden
                    // regardless of the other two.
                    strenthWindow.onebuttons[0].gameObject.SetActive(true);
				}
				if(mat1 == null || mat1.ToolAmount == 0)
				{
					strenthWindow.eMat1.color = new Color32(110,110,110,255);
					strenthWindow.ePlantEnd1.color = new Color32(110,110,110,255);
					// The tool name is looked up by mat1id through ToolManager, because mat1
					// itself may be null here.
					string needTool = GameManager.GetInstance().ToolManager.GetToolInfoByID(mat1id).ToolName;
                    strenthWindow.lockofTool1.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory11", needTool);
					strenthWindow.lockofTool1.gameObject.SetActive(true);
					strenthWindow.onebuttons[0].gameObject.SetActive(true);
				}
				if(orgInfo.Grade < orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].EvolutionRequireGrade)
				{
					strenthWindow.eMat1.color = new Color32(110,110,110,255);
					strenthWindow.ePlantEnd1.color = new Color32(110,110,110,255);
					strenthWindow.onebuttons[0].gameObject.SetActive(false);
                    int g = orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[0].EvolutionRequireGrade;
                    strenthWindow.lockofTool1.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory12", g.ToString());

					
					
					strenthWindow.lockofTool1.gameObject.SetActive(true);
				}
			}
		}
		
		//有两种进化的植物
		if (orgInfo.GetOrganismBaseInfo().EvolutionsList.size == 2)
		{
			
			
			
			// Material for the second route, looked up in the warehouse the same way as mat1.
			MyToolInfo mat2 = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].NeedToolId);
			
			
			strenthWindow.eMat2.color = new Color32(255,255,255,255);
			strenthWindow.eMat2.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].NeedToolId);
			strenthWindow.eMat2.GetComponent<PVZ_buttonMat>().tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].NeedToolId);
			strenthWindow.eMat2.transform.localScale = new Vector3(95,95,1);
			
			strenthWindow.ePlantEnd2.color = new Color32(255,255,255,255);
			strenthWindow.ePlantEnd2.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].TargetOrganismPid);
			strenthWindow.ePlantEnd2.GetComponent<PVZ_buttonEvolve_2>().org = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].TargetOrganismPid);
			
			// The second evolve button starts enabled and coloured before its own affordability
			// check runs.
			strenthWindow.buttons[1].gameObject.SetActive(true);
			strenthWindow.buttons[1].GetComponent<BoxCollider>().enabled = true;
			strenthWindow.buttons[1].transform.FindChild("Background").GetComponent<UISprite>().color = new Color32(255,255,255,255);
			strenthWindow.buttons[1].transform.FindChild("Label").GetComponent<UILabel>().color = new Color(1,1,1);
			
			strenthWindow.onebuttons[1].gameObject.SetActive(false);
			
			
			// Same three conditions as for route 0, checked against route 1 and written to
			// lockofTool2 and onebuttons[1].
			if(orgInfo.Grade < orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].EvolutionRequireGrade
			   || mat2 == null || mat2.ToolAmount == 0
			   || GameManager.GetInstance().PlayerManager.playerInfo.gold_count < orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].EvolutionRequireMoney)
			{
				strenthWindow.buttons[1].transform.FindChild("Background").GetComponent<UISprite>().color = new Color32(110,110,110,255);
				strenthWindow.buttons[1].transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.351f, 0.351f, 0.351f, 1);
				strenthWindow.buttons[1].GetComponent<BoxCollider>().enabled = false;
				
				
				if(GameManager.GetInstance().PlayerManager.playerInfo.gold_count < orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].EvolutionRequireMoney)
				{
					strenthWindow.eMat2.color = new Color32(110,110,110,255);
					strenthWindow.ePlantEnd2.color = new Color32(110,110,110,255);
					
					
					
					// As in slot 1, the gold and material branches show onebuttons[1], and the
					// grade branch hides it again.
					strenthWindow.onebuttons[1].gameObject.SetActive(true);
                    int e = orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].EvolutionRequireMoney;
                    string namee = e.ToString();
                    string labEvolutionRequireMoney = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory10", namee);
					strenthWindow.lockofTool2.text = labEvolutionRequireMoney;

					
					strenthWindow.lockofTool2.gameObject.SetActive(true);
				}
				if(mat2 == null || mat2.ToolAmount == 0)
				{
					strenthWindow.eMat2.color = new Color32(110,110,110,255);
					strenthWindow.ePlantEnd2.color = new Color32(110,110,110,255);
					
					
					
					
					
					strenthWindow.onebuttons[1].gameObject.SetActive(true);
					string Tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].NeedToolId).ToolName;
                    string laberlinfo = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory11", Tool);
                    strenthWindow.lockofTool2.text = laberlinfo;
					strenthWindow.lockofTool2.gameObject.SetActive(true);
				}
				// This check runs last, so its required-grade text overwrites any gold or material
				// message in lockofTool2.
				if(orgInfo.Grade < orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].EvolutionRequireGrade)
				{
					strenthWindow.eMat2.color = new Color32(110,110,110,255);
					strenthWindow.ePlantEnd2.color = new Color32(110,110,110,255);
					
					
					strenthWindow.onebuttons[1].gameObject.SetActive(false);
                    int gr = orgInfo.GetOrganismBaseInfo().GetOrgEvolutionRouteInfoList()[1].EvolutionRequireGrade;
                    string g = gr.ToString();
					string labEvolutionRequireGrade = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory12", g);
                    strenthWindow.lockofTool2.text = labEvolutionRequireGrade;
					strenthWindow.lockofTool2.gameObject.SetActive(true);
				}
			}
			
			
			
			
			
		}
    }

    /// <summary>
    /// Strengthen mode places this plant in the sPlant slot. When exactly one plant and one tool
    /// are chosen, it shows the success rate, unless the warehouse amount of that tool is zero.
    /// </summary>
    public void ChoosePlantStrenthHandle()
    {
        // 选择的植物本来就已经选中 
        if (!plantchoosed)
        {
            DoChoose_forChooseOne();
        }
        strenthWindow.sPlant.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(orgInfo.Pid);

        strenthWindow.sPlant.GetComponent<PVZ_buttonEvolve_1>().OrgInfo = orgInfo;
        
        // is placed?       
        if (strenthFaWinContr.chooseOrgList.Count == 1 && strenthFaWinContr.chooseToolList.Count == 1)
        {
            // The chosen tool is looked up again in the warehouse, and an amount of 0 raises a
            // banner naming the tool. The early return leaves the success rate label untouched.
            if (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId).ToolAmount == 0)
            {
                string toolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId).GetToolInfo().ToolName;
                string LabInfo = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory25", toolInfo);
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(LabInfo);
                return;
            }
            //计算成功率函数一定要写在合成函数前面
            ShowSuccessRate();
        }
     
    }

    /// <summary>
    /// Compound mode has two plant slots, main and assistant. A first click fills the main slot if
    /// it is empty and otherwise the assistant slot. A click on a plant that is already selected
    /// empties whichever slot holds it. After either change, the compose info is shown only when
    /// both plant slots and the tool slot are filled.
    /// </summary>
    public void ChoosePlantCompoundHandle()
    {
        Debug.LogError("初始化时,选择植物数量为："+strenthFaWinContr.chooseOrgList.Count);
        // A list holding a single null entry is treated as empty, so the counts read later are not
        // off by one.
        if (strenthFaWinContr.chooseOrgList.Count == 1 && strenthFaWinContr.chooseOrgList[0] == null)
        {
            strenthFaWinContr.chooseOrgList.Clear();
            Debug.LogError("初始化时，选择的第一个植物为空");
        }
        if (!plantchoosed)
        {
            // The main slot is filled first. A plant below compoundGrade is rejected with a banner
            // and never becomes selected.
            if (strenthWindow.comMainPlant.GetComponent<PlantCompoundPbtn>().orgInfo == null)
            {
                if(orgInfo.Grade < compoundGrade)
                {
                    string compoundLevelInfo = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window009", compoundGrade.ToString());
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(compoundLevelInfo);
                    return;
                }
                strenthWindow.comMainPlant.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(orgInfo.Pid);
                strenthWindow.comMainPlant.gameObject.GetComponent<PlantCompoundPbtn>().orgInfo = orgInfo;
                // DoChoose_OrgCompound adds the plant to the controller list without clearing it,
                // so the main and assistant plants can both be listed.
                DoChoose_OrgCompound();

				strenthWindow.comtitleDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window003");
				
            }
            else if (strenthWindow.comAssisPlant.GetComponent<PlantCompoundPbtn>().orgInfo == null)
            {
                Debug.LogError("主植物不为空");
                strenthWindow.comAssisPlant.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(orgInfo.Pid);
                DoChoose_OrgCompound();
                strenthWindow.comAssisPlant.gameObject.GetComponent<PlantCompoundPbtn>().orgInfo = orgInfo;

                // The banner text takes the plant's name as its first argument; the remaining four
                // arguments are empty strings.
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@window011", orgInfo.GetOrganismBaseInfo().Name, string.Empty, string.Empty, string.Empty, string.Empty));
				strenthWindow.comtitleDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window004");
                Debug.LogError("当前已经选择的植物数为：" + strenthFaWinContr.chooseOrgList.Count);

            }
            else {
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@window010"));
                return;
            }
        }

        //取消选择
        else if (strenthWindow.comMainPlant.GetComponent<PlantCompoundPbtn>() != null && strenthWindow.comMainPlant.GetComponent<PlantCompoundPbtn>().orgInfo == orgInfo)
        {
            // The emptied main slot gets its placeholder texture back through ChangeTexture.
            ChangeTexture(strenthWindow.comMainPlant,strenthWindow.path + strenthWindow.mainPPName);
            strenthWindow.comMainPlant.GetComponent<PlantCompoundPbtn>().orgInfo = null;
            DoUnchoose_OrgCompound();

			// The title text changes with the step: one key when the main slot is empty, another
			// when only the assistant slot is missing.
			strenthWindow.comtitleDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window002");
            
            

        }

        else if (strenthWindow.comAssisPlant.GetComponent<PlantCompoundPbtn>() != null && strenthWindow.comAssisPlant.GetComponent<PlantCompoundPbtn>().orgInfo == orgInfo)
        {
            ChangeTexture(strenthWindow.comAssisPlant, strenthWindow.path + strenthWindow.assisPPname);
            strenthWindow.comAssisPlant.gameObject.GetComponent<PlantCompoundPbtn>().orgInfo = null;
            DoUnchoose_OrgCompound();

			strenthWindow.comtitleDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window003");

        }
        else {
            Debug.LogError("植物选择有错");
        }


       

        //处理合成框的植物材料 
        if (strenthWindow.comMainPlant.GetComponent<PlantCompoundPbtn>().orgInfo != null && strenthWindow.comAssisPlant.GetComponent<PlantCompoundPbtn>().orgInfo != null && strenthWindow.comTool.GetComponent<PVZ_buttonMat>().tool != null)
        {
            strenthWindow.comArtnoticeNum.SetActive(true);
            strenthWindow.showComposeInfo(strenthWindow.comMainPlant.GetComponent<PlantCompoundPbtn>().orgInfo,strenthWindow.comAssisPlant.GetComponent<PlantCompoundPbtn>().orgInfo,strenthFaWinContr.chooseToolList[0]);
        }
        else {
            strenthWindow.comArtnoticeNum.SetActive(false);
        }


        

        
    }

    /// <summary> 
    /// 点击道具触发的函数，分为强化，合成和进化 
    /// </summary> 
    private void ChooseToolHandle()
    {
        // Routes a tool click by menu. The evolve menu has no case, so tool clicks there do
        // nothing.
        switch (strenthFaWinContr.currentMenuType)
        {

            case StrentthMenuBtnType.strenth:
                ChooseToolSrenthHandle();
                break;
            case StrentthMenuBtnType.exchange:
                ChooseToolExchangeHandle();
                break;
            case StrentthMenuBtnType.compound:
                ChooseToolCompoundHandle();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Strengthen mode places this tool in the sMat slot and shows its ToolUseResult text. When
    /// exactly one plant and one tool are chosen, it shows the success rate after the same
    /// zero-amount check that ChoosePlantStrenthHandle uses.
    /// </summary>
    private void ChooseToolSrenthHandle()
    {
        if (!toolchoosed)
        {
            DoChooseTool_forChooseOne();
        }
        // The slot's tool is looked up by ToolId through ToolManager, not copied from this
        // button's warehouse entry.
        strenthWindow.sMat.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(toolInfo.ToolId);
        strenthWindow.sMat.GetComponent<PVZ_buttonMat>().tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(toolInfo.ToolId);
        strenthWindow.sMat.transform.localScale = new Vector3(95, 95, 1);
        string a = toolInfo.GetToolInfo().ToolUseResult;
        strenthWindow.sDes.text = a;


        // 成功率只对重铸材料拿出来讨论
        if (toolInfo.ToolId == 16)
        {
            //处理快速进阶功能 
            ShowFastQualityUpButton();
        }


        // is placed?       
        if (strenthFaWinContr.chooseOrgList.Count == 1 && strenthFaWinContr.chooseToolList.Count == 1)
        {
            if (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId).ToolAmount == 0)
            {
                string basicMat = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId).GetToolInfo().ToolName;
                string labBasicMat = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory25", basicMat);
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(labBasicMat);
                return;
            }
            //计算成功率函数一定要写在合成函数前面
            ShowSuccessRate();
        }
    }

    /// <summary>
    /// Shows up to two exchange offers for this tool from ToolExchangeManager. Each offer costs
    /// ExchangeAmount of this tool and always shows a result count of "1". An offer is greyed when
    /// the warehouse cannot cover it.
    /// </summary>
    private void ChooseToolExchangeHandle()
    {
        //分兵法，暂且写了兵法兑换（如果修改其他的可兑换项在此作修改） 
        if (!toolchoosed)
        {
            DoChooseTool_forChooseOne();
        }
        List<ToolExchangeInfo.ExchangeList> exToolList = GameManager.GetInstance().ToolExchangeManager.GetToolExchangeInfoByToolId(toolInfo.ToolId).ExchangeToolList;
        // A tool with no exchange entries only logs and returns, and leaves the panel as the
        // previous click left it.
        if (exToolList.Count == 0)
        {
            Debug.LogError("该道具不能兑换任何一个道具");
            return;
        }
        // With one or two offers, slot 2 is first reset to its placeholder and hidden, then slot 1
        // is filled from offer 0. A list of three or more offers matches neither this block nor
        // the next one.
        if (exToolList.Count == 1 || exToolList.Count == 2)
        {
            ChangeTexture(strenthWindow.exTool2.FindChild("ico").GetComponent<UITexture>(), strenthWindow.path + strenthWindow.toolPName);
            strenthWindow.exTool2.GetComponent<PVZ_buttonMat>().tool = null;
            strenthWindow.exTool2.FindChild("ico").GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
            strenthWindow.exTool2.FindChild("toolNum").gameObject.SetActive(false);

            ChangeTexture(strenthWindow.exToolEnd2.FindChild("ico").GetComponent<UITexture>(), strenthWindow.path + strenthWindow.toolPName);
            strenthWindow.exToolEnd2.GetComponent<PVZ_buttonMat>().tool = null;
            strenthWindow.exToolEnd2.FindChild("ico").GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
            strenthWindow.exToolEnd2.FindChild("toolNum").gameObject.SetActive(false);

            strenthWindow.exchangeBtn2.SetActive(false);

            strenthWindow.exTool1.FindChild("ico").GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
            strenthWindow.exTool1.FindChild("ico").GetComponent<UITexture>().mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(toolInfo.ToolId);
            strenthWindow.exTool1.GetComponent<PVZ_buttonMat>().tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(toolInfo.ToolId);
            strenthWindow.exTool1.FindChild("ico").transform.localScale = new Vector3(95, 95, 1);
            strenthWindow.exTool1.FindChild("toolNum").gameObject.SetActive(true);
            // The left count shows how many of this tool offer 0 consumes.
            strenthWindow.exTool1.FindChild("toolNum").GetComponent<UILabel>().text = exToolList[0].ExchangeAmount.ToString();
            strenthWindow.exToolEnd1.FindChild("ico").GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
            strenthWindow.exToolEnd1.FindChild("ico").GetComponent<UITexture>().mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(exToolList[0].Pid);
            strenthWindow.exToolEnd1.GetComponent<PVZ_buttonMat>().tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(exToolList[0].Pid);
            strenthWindow.exToolEnd1.FindChild("ico").transform.localScale = new Vector3(95, 95, 1);
            strenthWindow.exToolEnd1.FindChild("toolNum").GetComponent<UILabel>().text = "1";

            strenthWindow.exchangeBtn1.transform.FindChild("Background").GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            strenthWindow.exchangeBtn1.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(1, 1, 1);
            strenthWindow.exchangeBtn1.SetActive(true);
            //数量不足的置灰显示

            if (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolInfo.ToolId) == null || GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolInfo.ToolId).ToolAmount < exToolList[0].ExchangeAmount)
            {
                strenthWindow.exTool1.FindChild("ico").GetComponent<UITexture>().color = new Color32(110, 110, 110, 255);
                strenthWindow.exToolEnd1.FindChild("ico").GetComponent<UITexture>().color = new Color32(110, 110, 110, 255);

                strenthWindow.exchangeBtn1.transform.FindChild("Background").GetComponent<UISprite>().color = new Color32(110, 110, 110, 255);
                strenthWindow.exchangeBtn1.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.351f, 0.351f, 0.351f, 1);
            }
        }
        // The second offer fills slot 2, which the block above has just reset.
        if (exToolList.Count == 2)
        {
            strenthWindow.exTool2.FindChild("ico").GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
            strenthWindow.exTool2.FindChild("ico").GetComponent<UITexture>().mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(toolInfo.ToolId);
            strenthWindow.exTool2.GetComponent<PVZ_buttonMat>().tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(toolInfo.ToolId);
            strenthWindow.exTool2.FindChild("ico").transform.localScale = new Vector3(95, 95, 1);
            strenthWindow.exTool2.FindChild("toolNum").gameObject.SetActive(true);
            strenthWindow.exTool2.FindChild("toolNum").gameObject.GetComponent<UILabel>().text = exToolList[1].ExchangeAmount.ToString();

            strenthWindow.exToolEnd2.FindChild("ico").gameObject.GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
            strenthWindow.exToolEnd2.FindChild("ico").gameObject.GetComponent<UITexture>().mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(exToolList[1].Pid);
            strenthWindow.exToolEnd2.GetComponent<PVZ_buttonMat>().tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(exToolList[1].Pid);
            strenthWindow.exToolEnd2.FindChild("ico").transform.localScale = new Vector3(95, 95, 1);
            strenthWindow.exToolEnd2.FindChild("toolNum").gameObject.SetActive(true);
            strenthWindow.exToolEnd2.FindChild("toolNum").gameObject.GetComponent<UILabel>().text = "1";

            strenthWindow.exchangeBtn2.transform.FindChild("Background").GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            strenthWindow.exchangeBtn2.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(1, 1, 1);
            strenthWindow.exchangeBtn2.SetActive(true);
            //数量不足的置灰显示
            if (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolInfo.ToolId) == null || GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolInfo.ToolId).ToolAmount - exToolList[0].ExchangeAmount < exToolList[1].ExchangeAmount)
            {
                strenthWindow.exTool2.FindChild("ico").GetComponent<UITexture>().color = new Color32(110, 110, 110, 255);
                strenthWindow.exToolEnd2.FindChild("ico").GetComponent<UITexture>().color = new Color32(110, 110, 110, 255);

                strenthWindow.exchangeBtn2.transform.FindChild("Background").GetComponent<UISprite>().color = new Color32(110, 110, 110, 255);
                strenthWindow.exchangeBtn2.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.351f, 0.351f, 0.351f, 1);
            }
        }
    }

    /// <summary>
    /// Compound mode places this tool in the comTool slot, then refreshes the compose info when
    /// both plant slots are also filled.
    /// </summary>
    public void ChooseToolCompoundHandle()
    {
        if (!toolchoosed)
        {
            DoChooseTool_forChooseOne();
        }
        strenthWindow.comTool.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(toolInfo.ToolId);
        strenthWindow.comTool.GetComponent<PVZ_buttonMat>().tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(toolInfo.ToolId);
        strenthWindow.comTool.transform.localScale = new Vector3(95, 95, 1);

        //处理合成框的植物材料 
        if (strenthWindow.comMainPlant.GetComponent<PlantCompoundPbtn>().orgInfo != null && strenthWindow.comAssisPlant.GetComponent<PlantCompoundPbtn>().orgInfo != null && strenthWindow.comTool.GetComponent<PVZ_buttonMat>().tool != null)
        {
            strenthWindow.comArtnoticeNum.SetActive(true);
            // Here the tool passed on is this button's toolInfo, unlike the plant path, which
            // reads chooseToolList[0].
            strenthWindow.showComposeInfo(strenthWindow.comMainPlant.GetComponent<PlantCompoundPbtn>().orgInfo, strenthWindow.comAssisPlant.GetComponent<PlantCompoundPbtn>().orgInfo, toolInfo);
        }
        else
        {
            strenthWindow.comArtnoticeNum.SetActive(false);
        }
    }

    public void ShowFastQualityUpButton()
    {
    }


    /// <summary>
    /// 胚子和道具框体的显隐
    /// </summary>
    public void DisableIcoInfo()
    {
        foreach (var item in ico_InIco)
        {
            if (item != null)
            {
                item.SetActive(false);
            }

        }
    }

    public void EnableIcoInfo()
    {
        foreach (var item in ico_InIco)
        {
            if (item != null)
            {
                item.SetActive(true);
            }

        }
    }

    //下面的函数供外界开控制权限

    //取消选中的接口
    public void DoUnchoose(int type)
    {
        mask.color = new Color(0, 0, 0, 0);
        ico.color = new Color(1, 1, 1, 1);

        switch (type)
        {
            case 0:
                this.plantchoosed = false;
                break;
            case 1:
                this.toolchoosed = false;
                break;
            default:
                break;
        }

    }

    //选中的接口
    public void DoChoose(int type)
    {


        mask.color = new Color(1, 1, 1, 1);
        ico.color = new Color(0.4f, 0.4f, 0.4f, 1);

        switch (type)
        {
            case 0:
                this.plantchoosed = true;
                break;
            case 1:
                this.toolchoosed = true;
                break;
            default:
                break;
        }


    }
    /// <summary>
    /// Restores a slot to a placeholder image loaded from Resources at the given path. The slot is
    /// rescaled to 82x100 because filled slots use 95x95.
    /// </summary>
    public void ChangeTexture(UITexture texture, string path)
    {
        texture.mainTexture = Resources.Load(path) as Texture2D;
        texture.transform.localScale = new Vector3(82, 100, 1);
    }

    /// <summary>
    /// 根据选定的植物和选定的道具得出强化的成功率
    /// </summary>
    private void ShowSuccessRate()
    {
        // This local hides the toolInfo field, so the branches below read the warehouse entry of
        // the chosen tool, not this button's tool.
        MyToolInfo toolInfo = null;
        int successRate = 0;
        // Nothing is written unless exactly one plant and one tool are chosen, so the label keeps
        // its previous text otherwise.
        if (strenthFaWinContr.chooseOrgList.Count == 1 && strenthFaWinContr.chooseToolList.Count == 1)
        {
            if (GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId) != null && GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId).ToolAmount != 0)
            {
                toolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(strenthFaWinContr.chooseToolList[0].ToolId);
            }
            
            
            if (toolInfo.ToolId == 16 || toolInfo.ToolId == 834 || toolInfo.ToolId == 835 || toolInfo.ToolId == 836)
            {
                // Branches are tried in order and the first match wins. Example: tool 834 with
                // QualityId 12 fails the first two tests and the next two (quality is not 13 or
                // 14) and the quality >= 15 test, so the ratio is looked up; tool 835 with
                // QualityId 12 matches the second branch and gives 0.
                if (toolInfo.ToolId == 16 && strenthFaWinContr.chooseOrgList[0].QualityId == 12)
                {
                    successRate = 0;
                }
                else if(toolInfo.ToolId != 834 && strenthFaWinContr.chooseOrgList[0].QualityId == 12)
                {
                    successRate = 0;
                }
                else if(toolInfo.ToolId != 835 && strenthFaWinContr.chooseOrgList[0].QualityId == 13)
                {
                    successRate = 0;
                }
                else if(toolInfo.ToolId != 836 && strenthFaWinContr.chooseOrgList[0].QualityId == 14)
                {
                    successRate = 0;
                }
                else if(strenthFaWinContr.chooseOrgList[0].QualityId >= 15)
                {
                    successRate = 0;
                }
                else
                {
                    // Remaining combinations take the ratio from the plant's quality record, for
                    // example tool 16 on a plant with QualityId 10.
                    successRate = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(strenthFaWinContr.chooseOrgList[0].QualityId).SucessRatio;
                }
            }
            else
            {
                successRate = 100;
            }
            
			// The number is shown with a percent sign appended, for example "100%".
			strenthWindow.successRate.text = successRate.ToString() + "%";
        }
    }
}
