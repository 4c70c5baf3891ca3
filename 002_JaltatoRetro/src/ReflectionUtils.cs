/*
 * Looks up a type by full name in the assembly that defines the given object's type;
 * Assembly.GetType returns null when no such type exists.
 */
using System;

public class ReflectionUtils
{
	public ReflectionUtils ()
	{
	}
	
	
	public static Type GetTypeUsingAssembly(string name, object objectFromAssembly)
	{
		Type type = objectFromAssembly.GetType();
		System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly( type );
        return assembly.GetType(name);
	}
}
