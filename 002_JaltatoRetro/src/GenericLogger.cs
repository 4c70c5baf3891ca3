/*
 * GenericLogger is a do-nothing base that each output overrides; both subclasses map the four
 * LogMode levels to matching calls, with info and debug sharing the plain level.
 */
using UnityEngine;

public class GenericLogger : MonoBehaviour
{
	/// <summary>
	/// Off by default, so EvilLogger skips this logger until the flag is set.
	/// </summary>
	public bool useMe = false;
	public virtual void log(object _toLog,LogMode _mode){}
}

public class ConsoleLogger : GenericLogger
{
	public override void log (object _toLog, LogMode _mode)
	{
		switch(_mode){
			case LogMode.info:
				Debug.Log(_toLog.ToString());
				break;
			case LogMode.debug:
				Debug.Log(_toLog.ToString());
				break;
			case LogMode.warning:
				Debug.LogWarning(_toLog.ToString());
				break;
			case LogMode.error:
				Debug.LogError(_toLog.ToString());
				break;
		}
	}
}

public class EvilConsoleLogger : GenericLogger
{
	public override void log (object _toLog, LogMode _mode)
	{
		switch(_mode)
		{
			case LogMode.info:
				Console.info(_toLog.ToString());
				break;
			case LogMode.debug:
				Console.debug(_toLog.ToString());
				break;
			case LogMode.warning:
				Console.warning(_toLog.ToString());
				break;
			case LogMode.error:
				Console.error(_toLog.ToString());
				break;
		}
	}
}
