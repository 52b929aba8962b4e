/// <summary>
/// Login window type for RendaRex that adds nothing to LoginBaseWindow.
/// </summary>
public class RendaRexLoginWindow : LoginBaseWindow
{
	public RendaRexLoginWindow ()
	{
	}
}
