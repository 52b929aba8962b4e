/// <summary>
/// 打开网页的类型
/// </summary>
public enum WEB_TYPE
{
    /// <summary>
    /// 活动页面
    /// </summary>
    WEB_ACTIVITY
}
