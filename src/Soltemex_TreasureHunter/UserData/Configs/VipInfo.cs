using System.Collections.Generic;

/// <summary>
/// VIP等级信息(vip.csv的一行: 等级,经验下限,经验上限,每日奖励道具,特权描述)
/// </summary>
public class VipInfo
{
    private int vipLevel;
    private int maxExperience;
    private List<RewardToolInfo> rewardTools;
    private string describe;

    public VipInfo(int vipLevel, int minExperience, int maxExperience, List<RewardToolInfo> rewardTools, string describe)
    {
        this.vipLevel = vipLevel;
        this.maxExperience = maxExperience;
        this.rewardTools = rewardTools;
        this.describe = describe;
    }

    /// <summary>
    /// VIP等级
    /// </summary>
    public int VipLevel { get { return vipLevel; } }
    /// <summary>
    /// 升到下一级所需的经验
    /// </summary>
    public int MaxExperience { get { return maxExperience; } }
    /// <summary>
    /// 每日可领取的奖励道具
    /// </summary>
    public List<RewardToolInfo> RewardTools { get { return rewardTools; } }
    /// <summary>
    /// 特权描述
    /// </summary>
    public string Describe { get { return describe; } }
}
