/// <summary>
/// Timer callback interface that receives a TimerEvent through onTimer.
/// </summary>
public interface TimerListener {
	void onTimer (TimerEvent timerEvent);
}
