/// <summary>
/// 超时事件
/// </summary>
public delegate void TimeOutEventDelegate();
