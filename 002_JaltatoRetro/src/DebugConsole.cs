/*
 * Static front of the debug console: messages go to the in-game Console's log, and watch
 * variables are kept by name.
 */
using System.Collections.Generic;

public static class DebugConsole
{
	public static bool IsOpen = false;

	private static Dictionary<string, WatchVar> WatchVars = new Dictionary<string, WatchVar>();

	public static void Log(string message)
	{
		Console.log(message);
	}

	/// <summary>
	/// A second variable with the same name replaces the first.
	/// </summary>
	public static void RegisterWatchVar(string name, WatchVar watchVar)
	{
		WatchVars[name] = watchVar;
	}
}
