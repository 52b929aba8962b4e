using LitJson;

/// <summary>
/// JSON数据的辅助方法
/// </summary>
public static class JsonHelper
{
    /// <summary>
    /// data中是否有key这一项
    /// </summary>
    public static bool Container(string key, JsonData data)
    {
        return data.ContainsKey(key);
    }
}
