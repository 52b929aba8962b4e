/// <summary>
/// Extends ChangeListener with overloads carrying one to three double or long payloads, so an
/// implementer must provide all thirteen change methods.
/// </summary>
public interface DChangeListener: ChangeListener {
	void change (object source, int type, double value);
	void change (object source, int type, double v1, double v2);
	void change (object source, int type, double v1, double v2, double v3);

	void change (object source, int type, long value);
	void change (object source, int type, long v1, long v2);
	void change (object source, int type, long v1, long v2, long v3);
}
