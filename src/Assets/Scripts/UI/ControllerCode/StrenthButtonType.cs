/// <summary>
/// 强化工厂列表中显示的内容: 植物、强化道具、兑换道具、合成道具
/// </summary>
public enum StrenthButtonType
{
    Org,
    UseForStrTool,
    ExchangeTool,
    FiveTool
}
