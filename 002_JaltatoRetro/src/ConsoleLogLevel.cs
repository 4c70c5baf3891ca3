/// <summary>
/// Four console log levels, Error through DebugMessage, numbered 0 to 3.
/// </summary>
public enum ConsoleLogLevel{
	Error,
	Warning,
	Info,
	DebugMessage
}
