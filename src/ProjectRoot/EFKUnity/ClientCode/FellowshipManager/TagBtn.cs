/// <summary>
/// 福利界面左侧标签: 1充值送礼 2限时充值 3活动消费 4累计充值 5天梯排行 6邀请码 7好友邀请
/// </summary>
public enum TagBtn
{
    btn1,
    btn2,
    btn3,
    btn4,
    btn5,
    btn6,
    btn7,
}

/// <summary>
/// 福利界面顶部标签: 本期活动/上期活动
/// </summary>
public enum TopTagBtn
{
    TopCurrentActivityBtn,
    TopLastActivityBtn,
}
