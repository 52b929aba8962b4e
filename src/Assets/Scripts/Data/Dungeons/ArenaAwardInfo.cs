using System.Collections.Generic;

/// <summary>
/// 福利界面天梯排行: 一档名次的奖励
/// </summary>
public class ArenaAwardInfo
{
    /// <summary>
    /// 1:我的名次在这一档
    /// </summary>
    public int award;
    public int min_rank;
    public int max_rank;
    public List<AwardTool> tool;
}
