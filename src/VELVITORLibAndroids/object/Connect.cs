/// <summary>
/// 网络连接(TransmitHandler.transmit的参数)
/// </summary>
public class Connect
{
}
