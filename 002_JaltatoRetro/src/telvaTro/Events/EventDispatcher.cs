/*
 * Event name registry keyed per listener delegate. Adding creates a table for the name and an
 * Event entry for the delegate. Dispatching calls each entry with this dispatcher as sender and
 * new EventArgs, and removing drops the delegate's entry. Dispatch and removal ignore an unknown
 * name.
 */
using System;
using System.Collections.Generic;


namespace telvaTro.Events
{
   public class EventDispatcher
   {
	   protected Dictionary<string, Dictionary<Event.EventDelegate, Event>> _events = new Dictionary<string, Dictionary<Event.EventDelegate, Event>>();
		public EventDispatcher (){}
	   
		public void DispatchEvent(string eventName) {
			if (_events.ContainsKey(eventName)) {
				Dictionary<Event.EventDelegate, Event> el = _events[eventName];
				// Copying to an array lets listeners add or remove listeners during dispatch
				// without altering the dictionary being walked.
				Event[]eventsToCall = new Event[el.Count];
                el.Values.CopyTo(eventsToCall, 0);
                foreach (Event e in eventsToCall){
                    e.call(this, new EventArgs());
                }
			}
		}

		/**
		* Adds a listener
		*/
		public void AddEventListener(string eventName, Event.EventDelegate function) {
			if (!_events.ContainsKey(eventName)) {
                _events.Add(eventName, new Dictionary<Event.EventDelegate, Event>());
			}
			if (!_events[eventName].ContainsKey(function)) {
				_events[eventName].Add(function, new Event());
			}
			// A delegate added twice is subscribed twice to its entry and runs twice per dispatch.
			_events[eventName][function].thisEvent += function;
		}


		/**
		* Remove a listener
		*/
		public void RemoveEventListener(string eventName, Event.EventDelegate function) {
			if (!_events.ContainsKey(eventName)) {
				return;
			}
			if (!_events[eventName].ContainsKey(function)) {
				return;
			}
				
			_events[eventName].Remove(function);
		}

		/**
		* Get all events
		*/

		public override string ToString() {
		     string T = "\n";
		     foreach(string eventName in _events.Keys) {
                 T += "  ["+eventName+"]\n";
		         // Lists each listener as its declaring class and method name.
		         foreach(Event.EventDelegate o in _events[eventName].Keys) {
                         string methodName = o.Method.Name;
                         string className = o.Method.DeclaringType.Name;
		                 T += "      "+className+" . "+methodName+"()\n";
		         }
		     }
		    return T;
		}
	}

}
