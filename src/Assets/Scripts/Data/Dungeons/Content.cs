/// <summary>
/// 充值/消费活动奖励的一项: 道具id和数量
/// </summary>
public class Content
{
    public int id;
    public int num;
}
