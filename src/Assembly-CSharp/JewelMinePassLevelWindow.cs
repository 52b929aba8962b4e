/*
 * Window shown after a jewel mine gate is cleared. SetAwardInfo stores the reward list, draws the
 * gate number, sizes the reward content and adds each reward to the warehouse. begin then shows
 * the reward buttons if that list has entries and hides them otherwise. The close button hides the
 * window.
 */
using UnityEngine;
using System.Collections.Generic;

public class JewelMinePassLevelWindow : NGUI_windowBase
{

	public UIPanel DragPanel;
    public GameObject OneNumberRoot;
    public GameObject TwoNumberRoot;
	public UIButton CloseButton;
    public System.Collections.Generic.List<RewardToolInfo> awardtoolList;
    public JewelMinePassLevelRewardContent AwardContent;

	protected override void begin()
	{
		base.begin();

        if (awardtoolList == null || awardtoolList.Count == 0)
        {
            AwardContent.hideAllButton();
        }
        else
        {
            AwardContent.showAllButton();
        }
	}

	public override void buttonEventBase(string gameObjName)
	{

		base.buttonEventBase(gameObjName);
		switch (gameObjName) 
		{
		case "CloseButton":
			HideWindow(true);
			break;
		}

	}

    public void SetAwardInfo(int gateLevel, System.Collections.Generic.List<RewardToolInfo> awardList)
    {
        awardtoolList = awardList;
        if (awardtoolList == null || awardtoolList.Count == 0)
        {
            return;
        }

        JewelMineWindow.SetGateNumber(OneNumberRoot, TwoNumberRoot, gateLevel, 0.4f, true, true);

		if (AwardContent != null)
		{
			AwardContent.init(awardtoolList.Count);

			AwardContent.updateAllIndex(awardtoolList.Count);
		}

        // Tools are granted here on each call, so calling SetAwardInfo twice with the same list
        // adds them twice. A null or empty list returns earlier and grants nothing.
        foreach (RewardToolInfo rewardToolInfo in awardtoolList)
        {
            GameManager.GetInstance().WareHouseManager.AddTool(rewardToolInfo.id, rewardToolInfo.amount);
        }
    }
}
