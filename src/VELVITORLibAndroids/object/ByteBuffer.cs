/// <summary>
/// 传输的数据缓冲(TransmitHandler.transmit的参数)
/// </summary>
public class ByteBuffer
{
}
