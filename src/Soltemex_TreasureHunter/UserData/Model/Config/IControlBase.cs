/// <summary>
/// 界面逻辑控制类的接口
/// </summary>
public interface IControlBase
{
}
