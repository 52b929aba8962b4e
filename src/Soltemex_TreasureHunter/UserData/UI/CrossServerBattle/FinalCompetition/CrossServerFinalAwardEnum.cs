/// <summary>
/// 跨服奖励领取状态 (award_status)
/// </summary>
public enum CrossServerFinalAwardEnum
{
    /// <summary>
    /// 1-未领取(可以领取)
    /// </summary>
    AwardStatusRangeCanGet = 1,
}
