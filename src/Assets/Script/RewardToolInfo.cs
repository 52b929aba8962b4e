/// <summary>
/// 奖励的道具: 道具id和数量
/// </summary>
public class RewardToolInfo
{
    public int id;
    public int amount;

    public RewardToolInfo()
    {
    }

    public RewardToolInfo(int id, int amount)
    {
        this.id = id;
        this.amount = amount;
    }
}

/// <summary>
/// 活动奖励的道具(同RewardToolInfo)
/// </summary>
public class AwardTool : RewardToolInfo
{
}
