/// <summary>
/// Four logging modes, info, debug, warning and error, numbered 0 to 3.
/// </summary>
public enum LogMode {
	info,
	debug,
	warning,
	error
}
