/// <summary>
/// 窗口消息类型的整数值(与message_type对应)
/// </summary>
public static class NGUI_windowMessageType
{
    /// <summary>
    /// 窗口打开
    /// </summary>
    public const int WINDOW_OPEN = (int)message_type.WIN_OPEN;
}
