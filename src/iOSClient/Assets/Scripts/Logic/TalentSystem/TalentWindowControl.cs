/*
 * Controller behind the plant talent window and the gem compound window. Init fills orgList with
 * the warehouse's plants, picking the first as currentPlant, and fills toolCanUseList with gem
 * tools; that list is refilled when a UI event reports a tool change. The open methods turn away
 * players below level 20 with a localized banner, and otherwise open PlantGeniusWindow and pass it
 * currentPlant. ShowGemCompoundWindow must run before InitToolListCanUseByChooseType, which
 * narrows toolCanUseList to one gem type and relabels that window's type button.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalentWindowControl : ControlBase
{
    public bool IsFormTalentWin = false;//判断来自天赋界面，在确定按钮后进行逻辑
    public List<OrganismsInfo> orgList = new List<OrganismsInfo>();//因为要考虑培养植物编号和数量的问题。所以使用List集合，而不用字典。
    public List<MyToolInfo> toolCanUseList = new List<MyToolInfo>();
    /// <summary>
    /// Per-type gem lists that only GemClassifyHandle fills; they must be assigned before it runs,
    /// since it adds to them without creating them.
    /// </summary>
    public List<MyToolInfo> rubyList;
    public List<MyToolInfo> emeraldList;
    public List<MyToolInfo> smokyQuartzList;
    public List<MyToolInfo> sapphireList;
    public List<MyToolInfo> whiteGemList;
    public List<MyToolInfo> sunStoreList;
    public List<MyToolInfo> blackGemList;
    public List<MyToolInfo> purpleGemList;
    public List<MyToolInfo> tianheGemList;
    public OrganismsInfo currentPlant;
    public TalentWindow talentWindow;
    public GemCompoundWindow gemCompoundWin;


    public int upgradePrePlantSoulLv = -1;//升级前的当前植物的灵魂等级
    public GemType currentGemType;

    public TalentWindowControl()
    {


    }

    public override string GetControlName()
    {

        return this.GetType().ToString();
    }

    protected override void Init()
    {
        base.Init();

        //获取仓库中的数据
        this.RefreshPlantFromWarehouse();
        this.RefreshCanUseToolFromWarehouse();
    }

    #region 处理背包中道具的变动

    protected override void OnReciveUIEvent(NGUIMessage message)
    {
        base.OnReciveUIEvent(message);
        // The refresh needs both the extra message "tool Changed" and the type
        // LOADINGBOX_LoadFinish; the as-cast yields null for non-string payloads, so those never
        // match.
        if ((message.ExtralMessage as string == "tool Changed") && (message.windowMessageType == message_type.LOADINGBOX_LoadFinish))
        {
           RefreshCanUseToolFromWarehouse();
        }

    }

    #endregion
    public override void OpenWindow()
    {
        base.OpenWindow();
        // base.OpenWindow has already run when this gate fails; below level 20 only the banner is
        // shown and no talent window opens.
        if (GameManager.GetInstance().PlayerManager.playerInfo.level < 20 )
        {
            //弹出提示，加载提示文本
            string needText = GameManager.GetInstance().LanguageManager.GetLanguageByName("@firstpage011");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(needText);
        }
        else
        {
            //判断是否已经选择植物
            if (this.currentPlant != null)
            {
                Debug.LogError("植物数据不为空");
                Debug.Log("该植物ID：：" + currentPlant.Id);

                // The talent window opens and the main window closes, swapping one for the other;
                // the main control is fetched from UIControlManager each time.
                talentWindow = GameManager.GetInstance().NGUIManager.OpenWindow<TalentWindow>("PlantGeniusWindow");

                talentWindow.InitNeedData(this.currentPlant);

                MainWindowControl mainWin = (GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl);
                mainWin.CloseWindow();

            }
            else
            {
                Debug.LogError("植物数据为空");

                // With no plant selected and an empty orgList nothing opens; otherwise the first
                // plant in warehouse order becomes currentPlant.
                if (this.orgList.Count == 0)
                {
                    return;
                }

                currentPlant = this.orgList[0];

                talentWindow = GameManager.GetInstance().NGUIManager.OpenWindow<TalentWindow>("PlantGeniusWindow");

                talentWindow.InitNeedData(this.currentPlant);

                MainWindowControl mainWin = (GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl);
                mainWin.CloseWindow();

                return;

            }
        }


    }

    /// <summary>
    /// 打开主界面的天赋界面
    /// </summary>
    public bool OpenTalentWindow()
    {
        // Repeats OpenWindow's level gate so the caller gets false on refusal; true means
        // OpenWindow ran, even if it found no plant to show.
        if (GameManager.GetInstance().PlayerManager.playerInfo.level < 20)
        {
            //弹出提示，加载提示文本
            string needText = GameManager.GetInstance().LanguageManager.GetLanguageByName("@firstpage011");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(needText);
            return false;
        }
        else
        {
            this.OpenWindow();
        }
        return true;
    }

    /// <summary>
    /// 根据选择的植物打开天赋界面
    /// </summary>
    /// <param name="org"></param>
    public bool OpenNeedWindow(OrganismsInfo org)
    {
        // currentPlant is replaced even when org is null; in that case no window opens and true is
        // still returned.
        this.currentPlant = org;

        if (this.currentPlant != null)
        {
            if (GameManager.GetInstance().PlayerManager.playerInfo.level < 20)
            {
                //弹出提示，加载提示文本
                string needText = GameManager.GetInstance().LanguageManager.GetLanguageByName("@firstpage011");
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(needText);
                return false;
            }
           
            Debug.Log("从这里进入的天赋界面");

            // Unlike OpenWindow, this path leaves the main window open.
            talentWindow = GameManager.GetInstance().NGUIManager.OpenWindow<TalentWindow>("PlantGeniusWindow");

           talentWindow.InitNeedData(this.currentPlant);

           return true;
        }


        return true;
    }

    public void ShowGemCompoundWindow()
    {
        // gemCompoundWin is assigned here and must exist before InitToolListCanUseByChooseType,
        // which writes to its buttonChangeType label in every branch.
        gemCompoundWin = GameManager.GetInstance().NGUIManager.OpenWindow<GemCompoundWindow>("GemCompoundWindow");

        // The control is fetched by name from UIControlManager, and its IsFormTalentWin flag is
        // cleared once the compound window opens.
        TalentWindowControl talentWin = (GameManager.GetInstance().UIControlManager.GetControl("TalentWindowControl") as TalentWindowControl);
        if (talentWin.IsFormTalentWin)
        {
            talentWin.IsFormTalentWin = false;
        }


    }

    /// <summary>
    /// 从仓库类中刷新可培养的植物列表
    /// </summary>
    private void RefreshPlantFromWarehouse()
    {
        if (orgList == null)
        {
            orgList = new List<OrganismsInfo>();
        }

        // Cleared and rebuilt on each call, so it mirrors the warehouse's plant dictionary values
        // in key enumeration order.
        orgList.Clear();


        //从仓库中获取可天赋培养的植物列表
        if (GameManager.GetInstance().WareHouseManager.GetOrgList() != null)
        {


            foreach (int id in GameManager.GetInstance().WareHouseManager.GetOrgList().Keys)
            {
                orgList.Add(GameManager.GetInstance().WareHouseManager.GetOrgList()[id]);


            }

            // When the warehouse has no plants, currentPlant keeps whatever it held before,
            // because it is assigned only from a non-empty list.
            if (orgList != null && orgList.Count > 0)
            {
                this.currentPlant = orgList[0];
                
                Debug.Log("获取第一个天赋植物成功");
            }
            else
            {
                Debug.LogError("你仓库中没有植物");
            }

        }
    }

    public void RefreshCanUseToolFromWarehouse()
    {
        if (this.toolCanUseList == null)
        {
            this.toolCanUseList = new List<MyToolInfo>();
        }

        this.toolCanUseList.Clear();

        if (GameManager.GetInstance().WareHouseManager.GetToolList() != null)
        {

            foreach (int toolId in GameManager.GetInstance().WareHouseManager.GetToolList().Keys)
            {
                // A tool is kept only when its type lies in 36..44 and its id is none of the nine
                // ids that IsNotMaxIdGem rejects.
                if (IsGem(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId].GetToolInfo().ToolType) && IsNotMaxIdGem(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId].ToolId))
                {
                    this.toolCanUseList.Add(GameManager.GetInstance().WareHouseManager.GetToolList()[toolId]);
                    
                }

            }
        }
    }

    public void InitToolListCanUseByChooseType(int _ToolType)
    {
        // 99999 serves as the no-filter value: any _ToolType outside the nine gem cases keeps it,
        // relabels the button with @GemsAll and falls back to the full gem refresh.
        int unuseToolId = 99999;
        switch (_ToolType)
        {
            // Example: RUBY sets 895 as the id to leave out, so the list becomes every warehouse
            // tool of RUBY's type except id 895. Each excluded id is one of those IsNotMaxIdGem
            // rejects.
            case (int)ToolsType.RUBY :
                unuseToolId = 895;
                gemCompoundWin.buttonChangeType.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Gems36");
                break;

            case (int)ToolsType.EMERALD :
                unuseToolId = 906;
                gemCompoundWin.buttonChangeType.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Gems37");
                break;

            case (int)ToolsType.SMOKYQUARTZ :
                unuseToolId = 917;
                gemCompoundWin.buttonChangeType.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Gems38");
                break;

            case (int)ToolsType.SAPPHIRE :
                unuseToolId = 928;
                gemCompoundWin.buttonChangeType.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Gems39");
                break;

            case (int)ToolsType.WhiteDIAMOND :
                unuseToolId = 939;
                gemCompoundWin.buttonChangeType.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Gems40");
                break;

            case (int)ToolsType.SUNSTONE :
                unuseToolId = 950;
                gemCompoundWin.buttonChangeType.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Gems41");
                break;

            case (int)ToolsType.BLACKDIAMOND :
                unuseToolId = 961;
                gemCompoundWin.buttonChangeType.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Gems42");
                break;

            case (int)ToolsType.PURPLEDIAMOND :
                unuseToolId = 972;
                gemCompoundWin.buttonChangeType.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Gems43");
                break;

            case (int)ToolsType.HEAVENLY :
                unuseToolId = 983;
                gemCompoundWin.buttonChangeType.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Gems44");
                break;

            default:
                unuseToolId = 99999;
                gemCompoundWin.buttonChangeType.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GemsAll");
                break;
        }

        if (unuseToolId == 99999)
        {
            RefreshCanUseToolFromWarehouse();
            return;
        }

        Dictionary<int, MyToolInfo> wTootDic = GameManager.GetInstance().WareHouseManager.GetToolList();
        if (toolCanUseList == null)
        {
            toolCanUseList = new List<MyToolInfo>();
        }

        this.toolCanUseList.Clear();


        // This filter compares types directly instead of calling IsGem, so only tools of the
        // chosen type remain.
        foreach (int toolId in wTootDic.Keys)
        {
            if (wTootDic[toolId].GetToolInfo().ToolType == _ToolType && wTootDic[toolId].ToolId != unuseToolId)
            {

                this.toolCanUseList.Add(wTootDic[toolId]);

            }
        }

    }

    public bool IsGem(int type)
    {
        // The range is inclusive, so 36 and 44 both count, giving nine gem types.
        if (type >= 36 && type <= 44)
        {
            return true;
        }
        return false;
    }

    public bool IsNotMaxIdGem(int toolId)
    {
        // These are the same nine ids that InitToolListCanUseByChooseType leaves out, one per gem
        // type.
        if (toolId != 895 && toolId != 906 && toolId != 917 && toolId != 928 && toolId != 939 && toolId != 950 && toolId != 961 && toolId != 972
            && toolId != 983)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Appends each toolCanUseList entry to its per-type list without clearing first, so repeated
    /// calls add the same entries again; a tool matching none of the nine types is skipped.
    /// </summary>
    public void GemClassifyHandle()
    {


        foreach (MyToolInfo info in this.toolCanUseList)
        {
            if (info.GetToolInfo().ToolType == (int)ToolsType.RUBY)
            {
                this.rubyList.Add(info);
            }
            if (info.GetToolInfo().ToolType == (int)ToolsType.EMERALD)
            {
                this.emeraldList.Add(info);
            }
            if (info.GetToolInfo().ToolType == (int)ToolsType.SMOKYQUARTZ)
            {
                this.smokyQuartzList.Add(info);
            }
            if (info.GetToolInfo().ToolType == (int)ToolsType.SAPPHIRE)
            {
                this.sapphireList.Add(info);
            }
            if (info.GetToolInfo().ToolType == (int)ToolsType.WhiteDIAMOND )
            {
                this.whiteGemList.Add(info);
            }
            if (info.GetToolInfo().ToolType == (int)ToolsType.SUNSTONE)
            {
                this.sunStoreList.Add(info);
            }
            if (info.GetToolInfo().ToolType == (int)ToolsType.BLACKDIAMOND)
            {
                this.blackGemList.Add(info);
            }
            if (info.GetToolInfo().ToolType == (int)ToolsType.PURPLEDIAMOND)
            {
                this.purpleGemList.Add(info);
            }
            if (info.GetToolInfo().ToolType == (int)ToolsType.HEAVENLY)
            {
                this.tianheGemList.Add(info);
            }


        }




    }


}
