using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 仓库窗口的分页格子: 按当前的页签(植物、道具、材料、宝箱、书、宝石)把仓库内容填进WareHouseContentButton
/// </summary>
public class PVZ_contentWareHouse_Tap : NGUI_contentBase1
{
    private WareHouseWinContol whWinControl;

    public override void CreateButton(int index, GameObject page, int buttonIndex)
    {
        base.CreateButton(index, page, buttonIndex);
        whWinControl = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
        WareHouseContentButton button = page.transform.GetChild(buttonIndex).GetComponent<WareHouseContentButton>();
        button.setFatherWindow(fatherWindow);
        button.index = index;
        button.orgInfo = null;
        button.toolInfo = null;
        button.isLock = false;
        button.ico_UItexture.gameObject.SetActive(false);
        button.ico_UItexture.color = new Color(1f, 1f, 1f, 1f);
        button.HPBar.gameObject.SetActive(false);
        button.HPBarBack.gameObject.SetActive(false);
        button.textLabel.gameObject.SetActive(false);
        button.toolName.gameObject.SetActive(false);
        button.toolNum.gameObject.SetActive(false);
        button.background.color = new Color(1f, 1f, 1f, 1f);
        button.background.spriteName = "SmallPageBg2";
        button.DisableIcoInfo();

        if (whWinControl.chooseContentType == WHTapContentEnum.Org)
        {
            ShowOrg(button, index);
        }
        else
        {
            List<MyToolInfo> toolList = GetToolList(whWinControl.chooseContentType);
            if (index < toolList.Count)
            {
                ShowTool(button, toolList[index]);
            }
        }
    }

    /// <summary>
    /// 当前页签对应的道具列表
    /// </summary>
    private List<MyToolInfo> GetToolList(WHTapContentEnum contentType)
    {
        switch (contentType)
        {
            case WHTapContentEnum.Material:
                return whWinControl.matList;
            case WHTapContentEnum.TreasureBox:
                return whWinControl.treasureBoxList;
            case WHTapContentEnum.Books:
                return whWinControl.bookList;
            case WHTapContentEnum.Gem:
                return whWinControl.gemList;
            default:
                return whWinControl.toolList;
        }
    }

    /// <summary>
    /// 植物格子: 有植物的显示植物,已开启的空格子,未开启的格子上锁
    /// </summary>
    private void ShowOrg(WareHouseContentButton button, int index)
    {
        int openedGridAmount = GameManager.GetInstance().WareHouseManager.GetOpenedOrgGridAmount();
        if (index >= openedGridAmount)
        {
            button.isLock = true;
            button.background.spriteName = "ico_back_lock";
        }
        if (index < whWinControl.orgList.Count)
        {
            OrganismsInfo org = whWinControl.orgList[index];
            button.orgInfo = org;
            button.EnableIcoInfo();
            button.ico_UItexture.gameObject.SetActive(true);
            button.ico_UItexture.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(org.Pid);
            button.HPBar.gameObject.SetActive(true);
            button.HPBarBack.gameObject.SetActive(true);
            button.textLabel.gameObject.SetActive(true);
            button.textLabel.text = "Lv." + org.Grade;
            button.background.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            if (org.HpMax == "0")
            {
                button.HPBar.fillAmount = 1f;
            }
            else
            {
                float rate = (float)(decimal.Parse(org.Hp) / decimal.Parse(org.HpMax));
                button.HPBar.fillAmount = rate > 1f ? 1f : rate;
            }
            if (decimal.Parse(org.Hp) == 0m)
            {
                button.ico_UItexture.color = new Color(1f, 0f, 0f, 1f);
            }
        }
        //植物所在的花园、竞技场、领地、跨服标记
        OrganismsInfo orgInfo = button.orgInfo;
        WareHouseManager wareHouse = GameManager.GetInstance().WareHouseManager;
        ShowInIco(button, 0, orgInfo != null && orgInfo.GardenID != 0, OrganismManager.IconType.OrganismInGraden);
        ShowInIco(button, 1, orgInfo != null && IsIn(wareHouse.GetOrganismIdsInArena(), orgInfo.Id), OrganismManager.IconType.OrganismInArena);
        ShowInIco(button, 2, orgInfo != null && IsIn(wareHouse.GetOrganismIdsInTerritory(), orgInfo.Id), OrganismManager.IconType.OrganismInTerritory);
        ShowInIco(button, 3, orgInfo != null && IsIn(wareHouse.GetOrganismIdsInServerBattle(), orgInfo.Id), OrganismManager.IconType.OrganismInServerBattle);
    }

    private bool IsIn(List<int> idList, int id)
    {
        return idList != null && idList.Contains(id);
    }

    private void ShowInIco(WareHouseContentButton button, int icoIndex, bool show, OrganismManager.IconType iconType)
    {
        if (button.ico_InIco[icoIndex] != null)
        {
            button.ico_InIco[icoIndex].transform.localScale = show ? Vector3.one : UnityUtilty.GetVector3Zero();
        }
        else if (show)
        {
            button.ico_InIco[icoIndex] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(iconType, button.gameObject);
        }
    }

    /// <summary>
    /// 道具格子: 图标、名字、数量
    /// </summary>
    private void ShowTool(WareHouseContentButton button, MyToolInfo tool)
    {
        button.toolInfo = tool;
        button.ico_UItexture.gameObject.SetActive(true);
        button.ico_UItexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(tool.ToolId);
        button.toolName.gameObject.SetActive(true);
        button.toolName.text = tool.GetToolInfo().ToolName;
        button.toolNum.gameObject.SetActive(true);
        button.toolNum.text = "X" + tool.ToolAmount;
        button.background.spriteName = "PropsBg";
    }
}
