/*
 * Fills each paged list button of the gem compound window from TalentWindowControl.toolCanUseList,
 * showing the gem's icon, name and held amount.
 */
using UnityEngine;

public class GemContent : NGUI_contentBase1
{
    TalentWindowControl talentWinControl = null;

    public override void CreateButton(int index, GameObject page, int buttonIndex)
    {
        base.CreateButton(index, page, buttonIndex);

        talentWinControl = (GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>()) as TalentWindowControl;
        GameObject btnObj = page.transform.GetChild(buttonIndex).gameObject;
        GemButton obj = btnObj.GetComponent<GemButton>();

        obj.setFatherWindow(fatherWindow);

        // index / 6 gives the page counted from 0, e.g. item 13 is on page 2.
        obj.SetPageNum(index / 6);

        // Every button is blanked and its gemInfo cleared first, so slots past the end of the list
        // stay empty and carry no gem.
        obj.ico.gameObject.SetActive(false);
        obj.toolName.gameObject.SetActive(false);
        obj.toolNum.gameObject.SetActive(false);

        obj.gemInfo = null;

        if (index < talentWinControl.toolCanUseList.Count)
        {
            obj.gemInfo = talentWinControl.toolCanUseList[index];
            obj.ico.gameObject.gameObject.SetActive(true);
            obj.toolName.gameObject.SetActive(true);
            obj.toolNum.gameObject.SetActive(true);
            obj.ico.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(obj.gemInfo.ToolId);
            obj.toolName.text = obj.gemInfo.GetToolInfo().ToolName;
            obj.toolNum.text = obj.gemInfo.ToolAmount.ToString();
        }
        else
        {
            Debug.LogError("index is out of rang");
        }
    }
}
