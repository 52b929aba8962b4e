/// <summary>
/// 动作事件(ActionListener.action的参数)
/// </summary>
public class ActionEvent
{
}
