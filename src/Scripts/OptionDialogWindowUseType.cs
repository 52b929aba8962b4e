/// <summary>
/// 选择框(OptionDialogWindow)的用途
/// </summary>
public enum OptionDialogWindowUseType
{
    /// <summary>
    /// 购买并使用
    /// </summary>
    UseForBuyingAndUsing,
    /// <summary>
    /// 购买
    /// </summary>
    UseForBuying,
    /// <summary>
    /// 出售
    /// </summary>
    UseForSelling,
    /// <summary>
    /// 使用
    /// </summary>
    UseForUsing,
    /// <summary>
    /// 兑换
    /// </summary>
    UseForExchange,
    /// <summary>
    /// 购买石器副本次数
    /// </summary>
    UseForStoreFuBenBuying,
    /// <summary>
    /// 山洞中使用
    /// </summary>
    UseForCaveUsing,
    /// <summary>
    /// 山洞中购买
    /// </summary>
    UseForCaveBuying,
    /// <summary>
    /// 购买世界副本Boss次数
    /// </summary>
    UseForWorldFuBenBossBuying
}
