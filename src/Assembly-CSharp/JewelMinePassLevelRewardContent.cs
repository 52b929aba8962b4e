/*
 * Fills each reward button in the pass-level window's grid with the icon, name and "x" amount of
 * the matching entry in the parent window's award list. CreateButton first lets the base class
 * build the button. It then takes the page's child at buttonIndex and uses index to pick the
 * reward from JewelMinePassLevelWindow.awardtoolList, so SetAwardInfo must have set that list
 * before the content creates buttons. A missing child or texture is logged as an error. A list
 * shorter than index, or absent labels, leave the button as the base built it.
 */
using UnityEngine;

public class JewelMinePassLevelRewardContent : NGUI_contentBase1 
{
    public override void initAllButton(GameObject each)
    {
        base.initAllButton(each);
    }

    public override void CreateButton(int index, GameObject page, int buttonIndex)
    {
        base.CreateButton(index, page, buttonIndex);
        GameObject child = page.transform.GetChild(buttonIndex).gameObject;
        if (child != null)
        {
            UITexture texture = child.GetComponentInChildren<UITexture>();
            if (texture != null)
            {
                if (fatherWindow != null)
                {
                    // fatherWindow must be a JewelMinePassLevelWindow for this cast to give a
                    // window whose award list can be read.
                    JewelMinePassLevelWindow window = fatherWindow as JewelMinePassLevelWindow;
                    System.Collections.Generic.List<RewardToolInfo> awarList = window.awardtoolList;
                    if (awarList != null && awarList.Count > index)
                    {
                        RewardToolInfo info = awarList[index];
                        texture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(info.id);

                        UILabel lable = UnityUtilty.GetNGUIPart<UILabel>(child.transform, "Label");
                        if (lable != null)
                        {
                            ToolInfo toolInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(info.id);
                            if (toolInfo != null)
                            {
                                lable.text = toolInfo.ToolName;
                            }                            
                        }
                        UILabel numLable = UnityUtilty.GetNGUIPart<UILabel>(child.transform, "Num");
                        if (numLable != null)
                        {
                            // Shows the amount with an "x" prefix, so an amount of 3 reads "x3".
                            numLable.text = "x" + info.amount;
                        }
                    }
                }
            }
            else
            {
                Debug.LogError(child.name + " has no texture");
            }
        }
        else
        {
            Debug.LogError(page.name + " has no child index:" + buttonIndex);
        }
    }

}
