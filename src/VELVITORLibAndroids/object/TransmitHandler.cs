/// <summary>
/// Handler that is given a Connect and a ByteBuffer of data through transmit.
/// </summary>
public interface TransmitHandler
{

	void transmit(Connect connect, ByteBuffer data);
	 
}
