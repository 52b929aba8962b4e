/// <summary>
/// 福利界面天梯排行: 我的排名信息
/// </summary>
public class RankInfo
{
    /// <summary>
    /// 名次, 0表示未上榜
    /// </summary>
    public int rank;
    /// <summary>
    /// 0:可领取 1:已领取 -1:不可领取
    /// </summary>
    public string is_reward;
}
