/// <summary>
/// Six kinds of JSON value: string, number, object, array, boolean and null.
/// </summary>
public enum JSONValueType {
	String,
	Number,
	Object,
	Array,
	Boolean,
	Null
}
