/// <summary>
/// Connection contract with a get/set pair for its TransmitHandler plus a close method.
/// </summary>
public interface ConnectService
{

	TransmitHandler getTransmitHandler ();

	void setTransmitHandler (TransmitHandler handler);

	void close ();

}
