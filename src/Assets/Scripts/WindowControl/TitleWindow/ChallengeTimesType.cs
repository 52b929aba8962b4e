/// <summary>
/// 标题栏显示的挑战次数类型(购买次数时作为type发给后台/user/BuyNum)
/// </summary>
public enum ChallengeTimesType
{
    /// <summary>
    /// 狩猎场
    /// </summary>
    HuntingGrounds,
    /// <summary>
    /// 领地
    /// </summary>
    Territory,
    /// <summary>
    /// 竞技场
    /// </summary>
    Arena,
    /// <summary>
    /// 世界副本
    /// </summary>
    WorldCopy,
    /// <summary>
    /// 花园浇水
    /// </summary>
    Garden
}
