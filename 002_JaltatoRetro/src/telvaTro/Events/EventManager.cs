/*
 * Does two jobs: it wires named handler methods to named events by reflection, and it buffers
 * pending event names per dispatcher object. WriteEvent records a name at most once per
 * dispatcher. ReadEvent consumes a name, returning true once and then false until it is written
 * again. Clear drops every pending name.
 */
using System;
using System.Collections.Generic;
using telvaTro.Services;
using System.Reflection;
using UnityEngine;

namespace telvaTro.Events
{

	public class EventManager : IService ,IEventManager
	{
		public static string SERVICE_NAME = "EventManager";
		
		public delegate void StandardEvent(object sender , EventArgs args);
		
		protected Dictionary<object , List<string>> _eventIObuffer = new Dictionary<object, List<string>>();
		public EventManager ()
		{
		}
		
		
		public void AddEventListener(object dispatcher , string eventName , object listener , string HandlerName)
		{

            // The event is looked up by name on the dispatcher's runtime type, falling back to its
            // direct base type.
            EventInfo eventInfo = dispatcher.GetType().GetEvent(eventName);
            if (eventInfo == null)
            {
                eventInfo = dispatcher.GetType().BaseType.GetEvent(eventName);
            }

            MethodInfo handlerInfo = listener.GetType().GetMethod(HandlerName , BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            
            // The handler must match the event's delegate signature, and the delegate is bound to
            // the listener instance.
            Delegate handler = Delegate.CreateDelegate(eventInfo.EventHandlerType , listener , handlerInfo);
            
            eventInfo.AddEventHandler(dispatcher , handler);
            


		}

        public void RemoveEventListener(object dispatcher, string eventName, object listener, string HandlerName)
        {
            EventInfo eventInfo = dispatcher.GetType().GetEvent(eventName);
            if (eventInfo == null)
            {
                eventInfo = dispatcher.GetType().BaseType.GetEvent(eventName);
            }

            MethodInfo handlerInfo = listener.GetType().GetMethod(HandlerName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            // An equal delegate with the same target and method is built, so RemoveEventHandler
            // drops the earlier subscription.
            Delegate handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, listener, handlerInfo);

            eventInfo.RemoveEventHandler(dispatcher, handler);

        }
		
		
		
		public bool ReadEvent(object dispatcher , string eventName)
		{
			
			if(dispatcher == null)return false;
			if(!_eventIObuffer.ContainsKey(dispatcher))return false;
			
			if(!_eventIObuffer[dispatcher].Contains(eventName))return false;
			_eventIObuffer[dispatcher].Remove(eventName);
			

			return true;
		}
		
		
		public string WriteEvent(object dispatcher , string eventName)
		{
			// Dispatchers are keyed by their own Equals and GetHashCode, and a null dispatcher
			// makes the dictionary throw here.
			if(!_eventIObuffer.ContainsKey(dispatcher))_eventIObuffer[dispatcher] = new List<string>();
			
			if(!_eventIObuffer[dispatcher].Contains(eventName))
			_eventIObuffer[dispatcher].Add(eventName);

			return string.Empty;
			
		}
		
		
		public string WriteEventRemovingOther(object dispatcher , string eventName , string removeEventsContaining)
		{
			if(_eventIObuffer.ContainsKey(dispatcher))
			{
				// Copied first because removing from the list while looping over it would throw.
				// With MOVE_L, MOVE_R and JUMP pending, removing "MOVE" and then writing MOVE_UP
				// leaves JUMP and MOVE_UP.
				string[]killableContainer = _eventIObuffer[dispatcher].ToArray();	
				
				foreach(string k in killableContainer)
					if(k.Contains(removeEventsContaining))_eventIObuffer[dispatcher].Remove(k);
				
			}
			WriteEvent (dispatcher , eventName);
			return string.Empty;
		}

		public void Clear ()
		{
			_eventIObuffer = null;
			_eventIObuffer = new Dictionary<object, List<string>> ();
		}
		
		
		
		
		
		/// <summary>
		/// Returns its argument as a string, empty for null, and logs an error if that string
		/// contains the marker text.
		/// </summary>
		public string Test(object inStr)
		{
			if((string.Empty + inStr).Contains("ROTELLONA")){
				Debug.LogError("OPS");
				
				
			}
			
			return string.Empty + inStr;
		}
		
		
	}

}
