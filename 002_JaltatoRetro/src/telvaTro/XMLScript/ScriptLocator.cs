/*
 * Resolves dotted script paths to live objects and methods. The first segment of a path comes from
 * the registered external locators, or is the current condition when the segment contains "*".
 * Each later segment is read by reflection as a field or property of the previous object.
 * GetMethod parses a call string, resolves its object path and looks the method up by name on that
 * object's type.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using telvaTro.Processes;
using telvaTro.Services;
namespace telvaTro.XMLScript {
	
	public class ScriptLocator {
		public ScriptCondition                          CurrentCondition = null;

		protected List<IScriptExternalLocator>         _externalLocators = new List<IScriptExternalLocator>();

		public ScriptLocator () {
		}
		

		public ScriptMethodInstance GetMethod(string methodString) {
			// Text without "(" is not a call, so null is returned and callers skip it.
			if (methodString.Contains(ScriptMethodInfo.OPEN_PARAMS) == false) {
				return null;		
			}
			
			ScriptMethodInfo methodInfo = new ScriptMethodInfo(methodString);
			Object objectCaller = GetObject(methodInfo.ObjectStack);
			
			if (objectCaller != null) {
				ScriptMethodInstance sm = new ScriptMethodInstance();
				sm.Info = methodInfo;
				sm.ObjectCaller = objectCaller;
				Type type = objectCaller.GetType();
				
				// For example, "Player.Stats.Add(1)" resolves Player, then Stats, then looks up
				// Add. The lookup uses the name only; Type.GetMethod(string) covers public methods
				// and throws when a name is overloaded.
				sm.SetMethod(type.GetMethod(methodInfo.MethodName));
				
				return sm;
						
			}			
			return null;
		}

		public Object GetObject(string objectName, Object parent) {
			if (parent == null) {
				// The segment only has to contain "*", so any such segment at the root returns the
				// condition being updated.
				if (objectName.Contains("*")) {
					return CurrentCondition;		
				} else {
					
					Object analyzedObject = null;
									
					// The first locator that returns non-null wins, so the order of registration
					// decides priority.
					foreach (IScriptExternalLocator externalLocator in _externalLocators) {
						analyzedObject = externalLocator.GetObject(objectName);
						if (analyzedObject != null) {
							return analyzedObject;		
						}	
					}
					return null;
				}
			} else {
				// Static and non-public members are included, and a field is preferred over a
				// property with the same name.
				FieldInfo fieldInfo = parent.GetType().GetField(objectName, BindingFlags.Instance|BindingFlags.Static|BindingFlags.NonPublic|BindingFlags.Public);
				PropertyInfo propertyInfo = parent.GetType().GetProperty(objectName, BindingFlags.Instance|BindingFlags.Static|BindingFlags.NonPublic|BindingFlags.Public);
			
				if (fieldInfo != null) {
					return fieldInfo.GetValue(parent);						
				} else 
				if (propertyInfo != null) {
					return propertyInfo.GetValue(parent, null);						
				}
			}
			// A failed member lookup returns a marker object, not null, so later segments are
			// looked up on that marker.
			return new ObjectNotFoundException();
		}	
		
		public object GetObject(string[] objectStack) {
			object previousObject = null;
			foreach (string objectString in objectStack) {
				// When a segment yields null, the next segment is again resolved as a root name
				// through the external locators.
				Object obj = GetObject(objectString, previousObject);					
				
				previousObject = obj;
				
			}						
			return previousObject;
		}
		
		public object GetObject(string ObjectStackString) {
			return GetObject(ObjectStackString.Split(ScriptMethodInfo.OBJECT_SEPARATOR));
		}
		
		public void AddExternalLocator(IScriptExternalLocator externalLocator) {
			_externalLocators.Add(externalLocator);
		}
	}
	
	public class ObjectNotFoundException {
	}
}
