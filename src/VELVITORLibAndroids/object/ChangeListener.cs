/// <summary>
/// Change notification from a source with an int type code; overloads carry zero to three payload
/// values, either all ints or all objects.
/// </summary>
public interface ChangeListener {
	void change (object source, int type);
	void change (object source, int type, int value1);
	void change (object source, int type, int v1, int v2);
	void change (object source, int type, int v1, int v2, int v3);
	void change (object source, int type, object value1);
	void change (object source, int type, object v1, object v2);
	void change (object source, int type, object v1, object v2, object v3);
}
