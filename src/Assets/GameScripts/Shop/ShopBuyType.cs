/// <summary>
/// 商品的购买方式(商店标签), 取值同 merchandises.csv 的 buyType 列
/// </summary>
public enum ShopBuyType
{
    /// <summary>
    /// 金币
    /// </summary>
    GoldCoin = 1,
    /// <summary>
    /// 礼券
    /// </summary>
    GiftToken = 2,
    /// <summary>
    /// 金券
    /// </summary>
    GoldRoll = 3,
    /// <summary>
    /// VIP商品(金券)
    /// </summary>
    VIP = 4,
    /// <summary>
    /// 荣誉
    /// </summary>
    Honor = 5,
    /// <summary>
    /// 热卖(金券)
    /// </summary>
    Hot = 6,
    /// <summary>
    /// 其他(金券)
    /// </summary>
    Else = 7,
    /// <summary>
    /// 功勋(跨服商店)
    /// </summary>
    Exploit = 8,
}
