/*
 * Fills one reward button from a tool or a creature reward. A tool shows its amount, name and icon
 * from ToolManager. Any other object is treated as RewardOrginfo: its count label is destroyed,
 * and its name and icon come from OrganismManager by oid.
 */
using UnityEngine;

public class BattleRewardButton : NGUI_buttonBase {
	public UITexture RewardIcon = null;
	public UILabel RewardName = null;
	public UILabel RewardCount = null;
	
	/// <summary>
	/// the way to invoke, InitRewardItem(item);
	/// </summary>
	public void InitRewardItem(object rewardItem){
		if (rewardItem is RewardToolInfo) {
			var tool = rewardItem as RewardToolInfo;
			RewardCount.text = "X" + tool.amount;
			RewardName.text = GameManager.GetInstance().ToolManager.GetToolInfoByID(tool.id).ToolName;
			RewardIcon.mainTexture =GameManager.GetInstance().ToolManager.GetIconByToolID(tool.id)as Texture;
		}
		else {
			// The as cast yields null for any type other than RewardOrginfo.
			var org = rewardItem as RewardOrginfo;
			Destroy(RewardCount.gameObject);
			RewardName.text = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(org.oid).Name;
			RewardIcon.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(org.oid) as Texture;
		}
		
		
	}
}
