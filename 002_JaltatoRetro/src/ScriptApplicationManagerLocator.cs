/*
 * Resolves object names used in XML scripts into runtime objects, choosing the lookup by the
 * name's prefix.
 */
using System;
using telvaTro.XMLScript;
using JaltatoRetro;
using UnityEngine;

/// <summary>
/// Creates object references for scripting (levels or waves in xml). 
/// Every reference must start with a character 
/// </summary>
public class ScriptApplicationManagerLocator : IScriptExternalLocator
{
    public ScriptApplicationManagerLocator() { }

    public object GetObject(string objectName)
    {
        object myObject = null;

        // Any name beginning with CURRENT_LEVEL returns the current level, which may be null.
        if (objectName.StartsWith("CURRENT_LEVEL"))
        {
            return LevelLogic.current;
        }

        if (objectName.StartsWith("*"))
        {
        }

        if (objectName.StartsWith("$"))
        {
            // Replace strips every $, not only the first, before the service is looked up by name.
            myObject = ApplicationManager.Services.Get(objectName.Replace("$", string.Empty));
        }

        if (objectName.StartsWith("^"))
        {
            // A ^ name carries a type path with | in place of dots, so ^A|B names type A.B, and
            // the service is then fetched by that type.
            string objectNameReplace = objectName.Replace("^", string.Empty);
            objectNameReplace = objectNameReplace.Replace("|", ".");
            System.Type objType = ReflectionUtils.GetTypeUsingAssembly(objectNameReplace, this);
            myObject = ApplicationManager.Services.Get(objType);
        }

        // An error is reported only for unresolved names that contain a dot. Other misses return
        // null silently, including names that start with *.
        if (myObject == null && objectName.Contains("."))
        {
            ScriptManager.Error("Can't find '" + objectName + "' reference");
        }

        return myObject;
    }
}
