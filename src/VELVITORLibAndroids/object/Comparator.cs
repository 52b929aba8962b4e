/// <summary>
/// Compares two objects of any type and returns an int result.
/// </summary>
public interface Comparator {

		int compare (object o1, object o2);
}
