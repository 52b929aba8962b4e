/// <summary>
/// 强化工厂的菜单页签: 进化、强化、兑换、合成
/// </summary>
public enum StrentthMenuBtnType
{
    evolve,
    strenth,
    exchange,
    compound
}
