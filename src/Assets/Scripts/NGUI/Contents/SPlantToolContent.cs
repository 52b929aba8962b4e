/*
 * Fills one button of a paged NGUI list in the strengthening window, which is either an organism
 * card or a tool card. CreateButton reads the current button type and the data lists from the
 * StenthFactoryWinContr found through GameManager. It resets every visual part of the button, then
 * fills it from the list entry at the given index. If that entry is already in the controller's
 * chosen list, it calls the button's own choose method so the selection highlight is shown again.
 * For organisms it also shows small status icons when the organism is in the garden, arena,
 * territory or server battle.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SPlantToolContent : NGUI_contentBase1
{
    /// <summary>
    /// Button type copied from the controller on each CreateButton call; the switch below uses it
    /// to choose which list feeds the button.
    /// </summary>
    private StrenthButtonType chooseStrenBtnType;
    private StenthFactoryWinContr strWinControl;

    /// <summary>
    /// index is the position in the data list, while buttonIndex is the child of page to fill. An
    /// index past the end of the list leaves the button reset and showing no data.
    /// </summary>
    public override void CreateButton(int index, GameObject page, int buttonIndex)
    {
        // The controller is fetched again on every call, so list changes made between page builds
        // are picked up.
        strWinControl = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        if (strWinControl != null)
        {
            chooseStrenBtnType = strWinControl.currentButtonType;

        }
       
        GameObject button = page.transform.GetChild(buttonIndex).gameObject;
        SplantToolButton buttonScript = button.GetComponent<SplantToolButton>();
        // The reset block below hides and clears every part first, so a child that showed another
        // entry earlier keeps none of its icon, text, selection flags or tinted colour.
        buttonScript.setFatherWindow(fatherWindow);

        buttonScript.orgInfo = null;
        buttonScript.toolInfo = null;
        buttonScript.mask.color = new Color(0f, 0f, 0f, 0f);
        buttonScript.ico.color = new Color(1f, 1f, 1f, 1f);

        buttonScript.ico.gameObject.SetActive(false);
        buttonScript.HPBar.gameObject.SetActive(false);
        buttonScript.HPBarBack.gameObject.SetActive(false);
        buttonScript.textLabel.gameObject.SetActive(false);

        //道具
        buttonScript.toolName.gameObject.SetActive(false);
        buttonScript.toolNum.gameObject.SetActive(false);
        //state
        buttonScript.plantchoosed = false;
        buttonScript.toolchoosed = false;
        buttonScript.DisableIcoInfo();
        // The Org case fills the organism card. The three tool cases differ only in which
        // controller list they read, and share the same tool card layout.
        switch (chooseStrenBtnType)
        {
            case StrenthButtonType.Org:
                List<OrganismsInfo> orgList = strWinControl.orgList;
                if (index < orgList.Count)
                {
                    buttonScript.orgInfo = orgList[index];
                    buttonScript.EnableIcoInfo();
                    buttonScript.HPBar.gameObject.SetActive(true);
                    buttonScript.HPBarBack.gameObject.SetActive(true);
                    buttonScript.ico.gameObject.SetActive(true);
                    buttonScript.textLabel.gameObject.SetActive(true);
                    // An organism already in chooseOrgList has its selection redrawn. The compound
                    // menu uses its own choose method, and every other menu uses the single choice
                    // method.
                    if (buttonScript.orgInfo != null && strWinControl.chooseOrgList.Contains(buttonScript.orgInfo))
                    {
                        Debug.LogError("选择的植物中包含该按钮中存放的植物");
                        Debug.LogError("此时选择的植物数为：" + strWinControl.chooseOrgList.Count);
                        // ToList iterates over a copy, so null entries can be removed from
                        // chooseOrgList inside the loop without breaking the enumerator.
                        foreach(var org in strWinControl.chooseOrgList.ToList())
                        {
                            if(org != null)
                            {
                                Debug.LogError(org.GetOrganismBaseInfo().Name) ;
                            }
                            else
                            {
                                Debug.LogError("选择的植物中有的为空");
                                strWinControl.chooseOrgList.Remove(org);
                            }
                        }

                        if (strWinControl.currentMenuType == StrentthMenuBtnType.compound)
                        {
                            buttonScript.DoChoose_OrgCompound();
                        }
                        else
                        {
                            buttonScript.DoChoose_forChooseOne();
                        }
                    }

                    // HpMax "0" would divide by zero, so the bar is drawn full instead.
                    if (buttonScript.orgInfo.HpMax == "0")
                    {
                        buttonScript.HPBar.fillAmount = 1;
                    }
                    else
                    {
                        // Hp and HpMax are strings parsed as decimals. For example, Hp "30" with
                        // HpMax "120" gives a fill of 0.25, and Hp above HpMax is clamped to 1.
                        float r = (float)(decimal.Parse(buttonScript.orgInfo.Hp) / decimal.Parse(buttonScript.orgInfo.HpMax));
                        buttonScript.HPBar.fillAmount = r > 1f ? 1f : r;
                    }
                    buttonScript.textLabel.text = "LV." + buttonScript.orgInfo.Grade;
                    buttonScript.background.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(buttonScript.orgInfo.QualityId);
                    buttonScript.ico.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(buttonScript.orgInfo.Pid);
                    buttonScript.background.transform.localScale = new Vector3(98f, 148f, 1f);
                    buttonScript.background.spriteName = "dikuang2";
                    buttonScript.ico.transform.localScale = new Vector3(82f, 100f, 1f);
                    // An organism with zero Hp gets its icon tinted red; the reset step sets it
                    // back to white on the next build.
                    if (decimal.Parse(buttonScript.orgInfo.Hp) == 0)
                    {
                        buttonScript.ico.color = new Color(1f, 0f, 0f, 1f);
                    }

                }
                else if (index >= orgList.Count)
                {
                    Debug.Log("indexn is Out Range");
                }
                // All four status icons are shrunk to zero scale before being checked. Slot 0 is
                // garden, 1 arena, 2 territory and 3 server battle, and a button that showed
                // another organism before must not keep its icons.
                if (buttonScript.ico_InIco[0] != null)
                {
                    buttonScript.ico_InIco[0].transform.localScale = UnityUtilty.GetVector3Zero();
                }
                if (buttonScript.ico_InIco[1] != null)
                {
                    buttonScript.ico_InIco[1].transform.localScale = UnityUtilty.GetVector3Zero();
                }
                if (buttonScript.ico_InIco[2] != null)
                {
                    buttonScript.ico_InIco[2].transform.localScale = UnityUtilty.GetVector3Zero();
                }
                if (buttonScript.ico_InIco[3] != null)
                {
                    buttonScript.ico_InIco[3].transform.localScale = UnityUtilty.GetVector3Zero();
                }
                // Out of range indexes leave orgInfo null, so the status checks below are skipped.
                if (buttonScript.orgInfo == null)
                {
                    break;
                }

                if (buttonScript.orgInfo.GardenID != 0)
                {
                    // An icon is created the first time a slot needs it and stored in ico_InIco.
                    // Later builds only scale it back to one instead of creating another.
                    if (buttonScript.ico_InIco[0] != null)
                    {
                        buttonScript.ico_InIco[0].transform.localScale = Vector3.one;
                    }
                    else
                    {
                        buttonScript.ico_InIco[0] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(OrganismManager.IconType.OrganismInGraden, buttonScript.gameObject);
                    }
                }

                if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena() != null)
                {
                    // The loop stops at the first matching id, so an id that is listed twice still
                    // shows one icon.
                    foreach (int id in GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena())
                    {
                        if (buttonScript.orgInfo.Id == id)
                        {
                            if (buttonScript.ico_InIco[1] != null)
                            {
                                buttonScript.ico_InIco[1].transform.localScale = Vector3.one;
                            }
                            else
                            {
                                buttonScript.ico_InIco[1] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(OrganismManager.IconType.OrganismInArena, buttonScript.gameObject);
                            }
                            break;
                        }
                    }
                }
                if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInTerritory() != null)
                {
                    foreach (int id in GameManager.GetInstance().WareHouseManager.GetOrganismIdsInTerritory())
                    {
                        if (id == buttonScript.orgInfo.Id)
                        {
                            if (buttonScript.ico_InIco[2] != null)
                            {
                                buttonScript.ico_InIco[2].transform.localScale = Vector3.one;
                            }
                            else
                            {
                                buttonScript.ico_InIco[2] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(OrganismManager.IconType.OrganismInTerritory, buttonScript.gameObject);
                            }
                            break;
                        }
                    }
                }
                if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInServerBattle() != null)
                {
                    foreach (int id in GameManager.GetInstance().WareHouseManager.GetOrganismIdsInServerBattle())
                    {
                        if (id == buttonScript.orgInfo.Id)
                        {
                            if (buttonScript.ico_InIco[3] != null)
                            {
                                buttonScript.ico_InIco[3].transform.localScale = Vector3.one;
                            }
                            else
                            {
                                buttonScript.ico_InIco[3] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(OrganismManager.IconType.OrganismInServerBattle, buttonScript.gameObject);
                            }
                            break;
                        }
                    }
                }
                break;
            case StrenthButtonType.UseForStrTool:
                List<MyToolInfo> toolList1 = strWinControl.useForStrToolList;
                if (index < toolList1.Count)
                {
                    buttonScript.toolInfo = toolList1[index];

                    buttonScript.toolName.gameObject.SetActive(true);
                    buttonScript.toolNum.gameObject.SetActive(true);
                    buttonScript.ico.gameObject.SetActive(true);

                    //内部调整防止重复点击产生BUG
                    if (strWinControl.chooseToolList.Contains(buttonScript.toolInfo))
                    {
                        buttonScript.DoChooseTool_forChooseOne();
                    }

                    buttonScript.toolName.text = buttonScript.toolInfo.GetToolInfo().ToolName;
                    // Amount is shown with an "X" prefix, so an amount of 5 reads "X5".
                    buttonScript.toolNum.text = "X" + buttonScript.toolInfo.ToolAmount;
                    buttonScript.ico.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(buttonScript.toolInfo.ToolId);

                    // Tool cards use a white background and a wider, square icon, whereas organism
                    // cards tint the background by quality.
                    buttonScript.background.color = new Color(1f, 1f, 1f);
                    buttonScript.background.transform.localScale = new Vector3(105f, 148f, 1f);
                    buttonScript.background.spriteName = "PropsBg";
                    buttonScript.ico.transform.localScale = new Vector3(95f, 95f, 1f);
                }
                break;
            case StrenthButtonType.ExchangeTool:

                List<MyToolInfo> toolList2 = strWinControl.exchangeToolList;
                if (index < toolList2.Count)
                {
                    buttonScript.toolInfo = toolList2[index];

                    buttonScript.toolName.gameObject.SetActive(true);
                    buttonScript.toolNum.gameObject.SetActive(true);
                    buttonScript.ico.gameObject.SetActive(true);

                    //内部调整防止重复点击产生BUG
                    if (strWinControl.chooseToolList.Contains(buttonScript.toolInfo))
                    {
                        buttonScript.DoChooseTool_forChooseOne();
                    }

                    buttonScript.toolName.text = buttonScript.toolInfo.GetToolInfo().ToolName;
                    buttonScript.toolNum.text = "X" + buttonScript.toolInfo.ToolAmount;
                    buttonScript.ico.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(buttonScript.toolInfo.ToolId);

                    buttonScript.background.color = new Color(1f, 1f, 1f);
                    buttonScript.background.transform.localScale = new Vector3(105f, 148f, 1f);
                    buttonScript.background.spriteName = "PropsBg";
                    buttonScript.ico.transform.localScale = new Vector3(95f, 95f, 1f);
                }
                break;
            case StrenthButtonType.FiveTool:

                List<MyToolInfo> fiveToolToolList = strWinControl.fiveToolToolList;
                if (index < fiveToolToolList.Count)
                {
                    buttonScript.toolInfo = fiveToolToolList[index];

                    buttonScript.toolName.gameObject.SetActive(true);
                    buttonScript.toolNum.gameObject.SetActive(true);
                    buttonScript.ico.gameObject.SetActive(true);

                    //内部调整防止重复点击产生BUG
                    if (strWinControl.chooseToolList.Contains(buttonScript.toolInfo))
                    {
                        buttonScript.DoChooseTool_forChooseOne();
                    }

                    buttonScript.toolName.text = buttonScript.toolInfo.GetToolInfo().ToolName;
                    buttonScript.toolNum.text = "X" + buttonScript.toolInfo.ToolAmount;
                    buttonScript.ico.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(buttonScript.toolInfo.ToolId);

                    buttonScript.background.color = new Color(1f, 1f, 1f);
                    buttonScript.background.transform.localScale = new Vector3(105f, 148f, 1f);
                    buttonScript.background.spriteName = "PropsBg";
                    buttonScript.ico.transform.localScale = new Vector3(95f, 95f, 1f);
                }
                break;
        }
    }
}
