/// <summary>
/// 跨服决赛排名奖励的道具按钮, 按下显示道具说明
/// </summary>
public class CrossServerButtonRankReward : PVZ_buttonMat
{
    public ToolInfo CurrentToolinfo
    {
        get { return tool; }
        set { tool = value; }
    }
}
