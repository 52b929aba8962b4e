/// <summary>
/// Untyped object collection contract covering size, empty and full checks, membership, add, get,
/// remove and clear.
/// </summary>
public interface Container {

	int size();

	bool isEmpty();

	bool isFull();

	bool contain(object obj);

	bool add(object obj);

	object get();

	object remove();

	void clear();
}
