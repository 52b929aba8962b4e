/// <summary>
/// Mutable value type pairing an int value field with an int length field.
/// </summary>
public struct BitString {
	public int val;
	public int len;
}
