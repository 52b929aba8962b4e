/// <summary>
/// Cumulative masks: debug 0x0F sets all four level bits (0x08|0x04|0x02|0x01), warning 0x03 sets
/// two, and error and error_level share 0x01.
/// </summary>
public enum LogLevel {
	debug = 0x0F,
	info = 0x07,
	warning = 0x03,
	error = 0x01,
	debug_level = 0x08,
	info_level = 0x04,
	warning_level = 0x02,
	error_level = 0x01
}
