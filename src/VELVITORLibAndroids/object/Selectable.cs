/// <summary>
/// A Selectable object takes a Selector and returns an int from select.
/// </summary>
public interface Selectable {

	int select (Selector selector);
}
