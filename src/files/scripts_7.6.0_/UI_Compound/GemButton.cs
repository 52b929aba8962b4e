/*
 * Gem slot button in the compound window's list. Clicking it makes this button's gem the one to
 * spend, picks the next ID as the gem to get, and has GemCompoundWindow recompute the quantities
 * and the cost. It looks the window up through TalentWindowControl on every click. It also shows
 * the previous/next tier buttons, which the window's InitPanel hides.
 */
using UnityEngine;

public class GemButton : NGUI_buttonBase
{
    public UITexture ico;
    public UILabel toolName;
    public UILabel toolNum;
    public MyToolInfo gemInfo=null;

    ToolInfo nextGemInfo = null;
    TalentWindowControl talentWinControl=null;
    GemCompoundWindow gemComWin=null;


    public override void DoClickEvent()
    {
        base.DoClickEvent();
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        talentWinControl = (GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>()) as TalentWindowControl;
        gemComWin = talentWinControl.gemCompoundWin;
        gemComWin.tool1 = gemInfo;
        gemComWin.count_gem = 1;

        // This must run before the tool2 icon is read below, because SetGemNext writes the
        // window's tool2. With count_gem at 1 the target is the chosen ID plus one, e.g. 886 from
        // 885.
        SetGemNext(gemInfo.ToolId + 1);
        gemComWin.toolIcos[0].mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(gemComWin.tool1.ToolId);
        gemComWin.toolIcos[1].mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(gemComWin.tool2.Toolid);
        gemComWin.ChangeGems(gemInfo, nextGemInfo, 1);


        gemComWin.buttonNextPre[0].gameObject.SetActive(true);
        gemComWin.buttonNextPre[1].gameObject.SetActive(true);
    }

    void SetGemNext(int id)
    {
        nextGemInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(id);
        gemComWin.tool2 =nextGemInfo;
    }

    public void SetPageNum(int pageNum)
    {
    }
}
