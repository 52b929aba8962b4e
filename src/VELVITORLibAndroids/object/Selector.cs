/// <summary>
/// Selector returns an int for an object passed to select.
/// </summary>
public interface Selector {

	int select (object obj);
}
