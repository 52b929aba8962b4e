/// <summary>
/// 货币类型
/// </summary>
public enum MoneyType
{
    /// <summary>
    /// 礼券
    /// </summary>
    GiftToken,
    /// <summary>
    /// 金币
    /// </summary>
    GoldCoin,
    /// <summary>
    /// 金券
    /// </summary>
    GoldRoll,
    /// <summary>
    /// 荣誉
    /// </summary>
    Honor,
    /// <summary>
    /// 功勋
    /// </summary>
    Exploit
}
