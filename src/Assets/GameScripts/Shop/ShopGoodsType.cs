/// <summary>
/// 商品类型(商店分类标签), 取值同 merchandises.csv 的 type 列: 1-4 道具, 5 生物
/// </summary>
public enum ShopGoodsType
{
    All = 0,
    /// <summary>
    /// 礼包
    /// </summary>
    GiftBag = 1,
    /// <summary>
    /// 材料
    /// </summary>
    Materia = 2,
    /// <summary>
    /// 技能书
    /// </summary>
    Books = 3,
    /// <summary>
    /// 宝石
    /// </summary>
    Gem = 4,
    /// <summary>
    /// 植物
    /// </summary>
    Plant = 5,
}
