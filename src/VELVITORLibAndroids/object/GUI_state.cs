/// <summary>
/// GUI state values in order from NeverStart through Disable, numbered zero to six.
/// </summary>
public enum GUI_state {
	NeverStart,
	Onstart,
	normal,
	Avticeing,
	Avticed,
	OnOver,
	Disable,
}
