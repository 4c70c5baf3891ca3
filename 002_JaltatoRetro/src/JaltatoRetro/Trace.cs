/*
 * Declares an empty locator class and a Trace class whose Log, LogWarning and LogError take a
 * message and discard it.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class JaltatoRetroLocator 
	{
		public JaltatoRetroLocator()
		{
			
		}
	}
}


public class Trace {

    public Trace()
    {
    }

    public static void Log(string message)
    {
    }
    public static void LogWarning(string message)
    {
    }
    public static void LogError(string message)
    {
    }
}
