/// <summary>
/// 界面事件消息
/// </summary>
public class UIEventMessage
{
    /// <summary>
    /// 界面事件消息的类型
    /// </summary>
    public static class UIMessageTypeEnum
    {
        /// <summary>
        /// 窗口打开
        /// </summary>
        public const message_type openMessage = message_type.WIN_OPEN;
    }
}
