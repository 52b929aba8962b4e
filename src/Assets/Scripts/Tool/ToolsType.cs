/// <summary>
/// 宝石道具的道具类型(ToolInfo.ToolType)
/// </summary>
public enum ToolsType
{
    RUBY = 36,
    EMERALD = 37,
    SMOKYQUARTZ = 38,
    SAPPHIRE = 39,
    WhiteDIAMOND = 40,
    SUNSTONE = 41,
    BLACKDIAMOND = 42,
    PURPLEDIAMOND = 43,
    HEAVENLY = 44
}
