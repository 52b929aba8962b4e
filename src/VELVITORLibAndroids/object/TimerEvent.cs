/// <summary>
/// 计时事件(TimerListener.onTimer的参数)
/// </summary>
public class TimerEvent
{
}
