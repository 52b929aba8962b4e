/// <summary>
/// 界面消息的接收方法
/// </summary>
public delegate void UIEventMessageHandle(NGUIMessage uiMessage);
