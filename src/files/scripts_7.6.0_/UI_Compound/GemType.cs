/// <summary>
/// 宝石种类,依道具类型36..44的顺序
/// </summary>
public enum GemType
{
    Ruby,
    Emerald,
    SmokyQuartz,
    Sapphire,
    WhiteGem,
    SunStone,
    BlackGem,
    PurpleGem,
    TianheGem
}
