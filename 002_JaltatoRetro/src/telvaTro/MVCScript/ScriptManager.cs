/*
 * Turns script text into method calls. AddScriptEventListener subscribes EventHandler, once per
 * event name, to the C# event named by a ScriptEvent on its owning item. When the item raises that
 * event, EventHandler passes the Handler text of every same-named event in that script to Call.
 * Call splits the text on ';' and resolves a target for each statement. The target comes either
 * from a bracketed field chain starting at this or parent, or from a service named in [$...]. Call
 * then invokes the public method of that name with comma-split string arguments.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;
using telvaTro.Services;

namespace telvaTro.MVCScript
{
	/// <summary>
	/// Script manager.
	/// 
	/// This is a serializable class, do not Implement or inherit MonoBehaviour
	/// </summary>
	public class ScriptManager : IService, IScriptManager
	{	
		public ScriptManager ()
		{
		}
		
		public void AddScriptEventListener(ScriptEvent scriptEvent)
		{	
			string eventName=scriptEvent.Name;
			IScriptable context=scriptEvent.Parent.Parent as IScriptable;
			// only process when is not already processed
			if (context.IsEventProcessed(scriptEvent)) return;
			
			EventInfo eventInfo=context.GetType().GetEvent(eventName);
			if (eventInfo==null) 
			{ 
				eventInfo=context.GetType().BaseType.GetEvent(eventName);
			}
			
			if (eventInfo!=null)
			{
				MethodInfo mi=this.GetType().GetMethod("EventHandler",BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				// The event's delegate type must accept a single ScriptEvent, matching
				// EventHandler below, or CreateDelegate throws.
				Delegate handler=Delegate.CreateDelegate(eventInfo.EventHandlerType,this,mi);
				eventInfo.AddEventHandler(context,handler);
				scriptEvent.Processed=true;
			}
			else
			{
				ApplicationManager.Error(this + " > Event '" + eventName + "' not Found in " + context);
			}
		}
		
		public delegate void ScriptEventHandler(ScriptEvent scriptEvent);
		public void EventHandler(ScriptEvent scriptEvent)
		{
			// Every same-named event runs, not only the one passed in, so two MouseUp entries both
			// fire their handlers.
			foreach (ScriptEvent seItem in scriptEvent.Parent.Events)
			{
				if (seItem.Name==scriptEvent.Name)
				{
					Call(seItem.Handler,seItem.Parent);
				}
			}
		}
		
		public void RemoveEventListener(object dispatcher,string eventName,string scriptString)
		{
			
		}
		
		public void Call(string scriptString,object target)
		{	
			Script script=(Script)target;
			// step 1, find direccion de memoria para el invoke y el target
			
			// if found "[" "]", try to target into object
			object targetObject=null;
			
			Dictionary<string,object> byID=new Dictionary<string, object>();
			byID["this"]=script;
			byID["parent"]=script.Parent;
			
			// evaluar cada expresion
			string[] scriptItems=scriptString.Split(new char[]{';'});
			
			foreach (string scriptItem in scriptItems)
			{
				if (scriptItem.Trim()==string.Empty) continue;
				targetObject=null;
				// variable con prefijo
				string[] fnctparams=scriptItem.Split(new char[]{'('});
				// obtener nombre de funcion
				string funcionName=fnctparams[0].Replace("(",string.Empty);
				// obtener parametros
				string funcParams=fnctparams[1].Replace(")",string.Empty);
				funcParams=funcParams.Replace(";",string.Empty);
				// Arguments are always strings, so "f(1,2)" passes "1" and "2". For "f()" the
				// single empty item becomes null, and the method is invoked with no arguments.
				object[] parametros=funcParams.Split(new char[]{','});					
				if (parametros.Length>0&&((string)parametros[0]==string.Empty)) { parametros=null; }
				
				
				// buscar delegado
				// obtener targetchain
				Regex rex=new Regex(@"\[.+?\]");			
				Match matches=rex.Match(funcionName);
				// For example, "[this>Parent].Foo(a)" starts at the Script, follows its public
				// Parent field, strips the bracket prefix, and calls Foo("a"). An unknown first
				// name leaves the target null, and a missing field keeps the previous object.
				if (!funcionName.Contains("[$"))
				{
					// obtener targetchain, esto es buscar el nombre de la variable
					string m1=matches.ToString().Replace("[",string.Empty).Replace("]",string.Empty);
					// separar la cadena usando ">"
					string[] cadena1=m1.Split(new char[]{'>'});
					
					foreach (string cadena1var in cadena1)
					{
						// es la primera vez?
						if (targetObject==null)
						{
							// buscar en el initialtarget
							if (byID.ContainsKey(cadena1var))
							{
								targetObject=byID[cadena1var];
							}
						}
						else
						{
							// buscar en el targetObject
							FieldInfo fi=targetObject.GetType().GetField(cadena1var);
							if (fi!=null)
							{
								targetObject=fi.GetValue(targetObject);
							}
						}
					}
					funcionName=funcionName.Replace("[" + m1 + "].",string.Empty);
				}
				else
				{
					// acceso a manager
					string[] chain=funcionName.Split(new char[]{'.'});
					string manager=chain[0];
					manager=manager.Replace("[$",string.Empty).Replace("]",string.Empty);
					funcionName=chain[1];
					targetObject=ApplicationManager.Services.Get(manager);
				}
				
				// buscar metodo para el target
				if (targetObject==null)
				{
					ApplicationManager.Error(this + " >" + funcionName + "() target not found");
					continue;
				}
				MethodInfo minfo=targetObject.GetType().GetMethod(funcionName);
				if (minfo!=null)
				{
					minfo.Invoke(targetObject,parametros);
				}
				else
				{
					ApplicationManager.Error(this + " >" + funcionName + "() Not found in " + targetObject);
				}
			}
		}
	}	
}
