/// <summary>
/// 商店网络请求id
/// </summary>
public static class NetNodeType
{
    public const int pvz_get_shop_data = 1090;
    public const int pvz_get_shop_exploit_data = 1091;
    public const int pvz_shop_buy_tool = 1092;
    public const int pvz_shop_tool_gem_compound = 1093;
}
