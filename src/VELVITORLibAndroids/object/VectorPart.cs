/// <summary>
/// Names the X, Y and Z components of a vector, numbered zero to two.
/// </summary>
public enum VectorPart
{
	X,
	Y,
	Z
}
