using System.Collections.Generic;

/// <summary>
/// 战斗胜利后的奖励(/reward/Lottery)
/// </summary>
public class BattleRewardData : NetExcepitonData
{
    public List<RewardOrginfo> organisms;   //获得的生物
    public List<RewardToolInfo> tools;      //获得的道具
}
