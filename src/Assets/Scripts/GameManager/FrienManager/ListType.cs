/// <summary>
/// friend/GetList 的列表类型
/// </summary>
public enum ListType
{
    /// <summary>
    /// 好友申请列表
    /// </summary>
    applyList = 0,
}
