/// <summary>
/// 聊天显示频道,值为消息类型减1(见ChatWindowControl.AddNormalMessage)
/// </summary>
public enum ShowChannel
{
    /// <summary>
    /// 全部
    /// </summary>
    all,
    /// <summary>
    /// 世界
    /// </summary>
    world,
    /// <summary>
    /// 私聊
    /// </summary>
    personal
}
