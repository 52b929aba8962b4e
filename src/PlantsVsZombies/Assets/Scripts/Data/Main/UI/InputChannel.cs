/// <summary>
/// 聊天输入(发送)频道
/// </summary>
public enum InputChannel
{
    /// <summary>
    /// 世界
    /// </summary>
    world,
    /// <summary>
    /// 私聊
    /// </summary>
    personal
}
