/*
 * Fills a tip's name and description labels from the tool record looked up by id.
 */
using UnityEngine;

public class FirstChargeAwarDescWindow : NGUI_windowBase {


	public UILabel awardName;

	public UILabel awardDesc;

	public ToolInfo toolInfo;
	
	public void initDesc(int awardId)
	{
		toolInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(awardId);
		initToolDesc();
	}
	
	//初始化道具名称和描述
	private void initToolDesc()
	{
		awardName.text = toolInfo.ToolName;
		awardDesc.text = toolInfo.ToolUseResult;
	}
}
