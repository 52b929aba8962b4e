/*
 * Lays out the pass-level reward tips panel. The panel's fixed set of item slots is filled in
 * order from the reward list, the background is stretched to fit, and slots past the end of the
 * list are hidden. initPanel is the entry point. SetLostItemInfor fills one slot, and
 * DisableLeftLabel hides the remaining ones. A null or empty reward list hides every slot, and
 * with no slots at all nothing happens.
 */
using UnityEngine;
using System.Collections.Generic;

public class JewelMinePassLevelRewardTipsWindow : pvz_monobase 
{
    public List<Transform> RewardItemTransform;
    public UISlicedSprite BackGroundTex;

    public void initPanel(Transform parent, List<RewardToolInfo> passGateRewardInfo)
    {
        if (RewardItemTransform.Count > 0)
        {
            if (passGateRewardInfo == null || passGateRewardInfo.Count == 0)
            {
                DisableLeftLabel(0);
                return;
            }

            if (BackGroundTex != null)
            {
                // The background height grows 49 units per reward over a base of 85, so 3 rewards
                // give 85 + 147 = 232. The x and z scale keep their values.
                BackGroundTex.transform.localScale = new Vector3(BackGroundTex.transform.localScale.x, 85 + passGateRewardInfo.Count * 49, BackGroundTex.transform.localScale.z);
            }

            int index = 0;
            // Slot i shows reward i, so the list must not hold more entries than
            // RewardItemTransform has slots. An entry whose id converts to 0 is skipped, and its
            // slot keeps whatever active state it had.
            for (index = 0; index < passGateRewardInfo.Count; index++)
            {
                int tempID = UnityUtilty.ConvertData<int>(System.Convert.ToInt32(passGateRewardInfo[index].id));
                int tempAmount = UnityUtilty.ConvertData<int>(passGateRewardInfo[index].amount);
                if (tempID != 0)
                {
                    SetLostItemInfor(RewardItemTransform[index], GameManager.GetInstance().ToolManager.GetToolInfoByID(tempID), tempAmount);
                }
            }

            // After the loop, index equals the reward count, so only the unused trailing slots are
            // switched off.
            DisableLeftLabel(index);
        }
    }

    void DisableLeftLabel(int startId)
    {
        for (int index = startId; index < RewardItemTransform.Count; index++)
        {
            RewardItemTransform[index].gameObject.SetActive(false);
        }
    }

    void SetLostItemInfor(Transform itemRoot, ToolInfo toolInfor, int number)
    {
        if (itemRoot != null)
        {
            // Reactivates the slot because an earlier call may have hidden it through
            // DisableLeftLabel.
            itemRoot.gameObject.SetActive(true);
            UITexture Icon = itemRoot.GetComponentInChildren<UITexture>();
            if (Icon != null)
            {
                Icon.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolInfo(toolInfor);
            }

            Transform TXTName = itemRoot.Find("ItemName");
            if(TXTName != null)
            {
                TXTName.GetComponent<UILabel>().text = toolInfor.ToolName;
            }

            Transform Num = itemRoot.Find("count");
            if(Num != null)
            {
                Num.GetComponent<UILabel>().text = "x" + number.ToString();
            }
        }
    }
}
