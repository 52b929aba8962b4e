/// <summary>
/// 聊天窗口的移动方向
/// </summary>
public enum MoveInOut
{
    /// <summary>
    /// 收起
    /// </summary>
    moveIn,
    /// <summary>
    /// 展开
    /// </summary>
    moveOut
}
