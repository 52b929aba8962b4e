/// <summary>
/// 文本数值的换算: 服务器和配置中以文本保存的数值转成数字
/// </summary>
public static class PVZ_XML_manager
{
    /// <summary>
    /// 文本转成整数("3"、"3.00"都得3)
    /// </summary>
    public static int GetValue(string value)
    {
        return (int)UnityUtilty.ConvertData<decimal>(value);
    }

    /// <summary>
    /// 文本转成decimal
    /// </summary>
    public static decimal GetValue_Decimal(string value)
    {
        return UnityUtilty.ConvertData<decimal>(value);
    }

    /// <summary>
    /// decimal的平方
    /// </summary>
    public static decimal Pow(decimal value)
    {
        return value * value;
    }
}
