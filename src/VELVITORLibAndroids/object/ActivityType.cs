/// <summary>
/// Enum with two values selecting between Current (zero) and Last (one).
/// </summary>
public enum ActivityType {
	Current, Last
}
