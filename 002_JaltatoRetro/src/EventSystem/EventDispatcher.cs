/*
 * Maps event names to listeners, keyed by each listener delegate, and calls them on dispatch. Each
 * listener delegate owns one Event entry, and the delegate is added to that entry's multicast
 * event. Dispatching a name calls every entry for it, passing the dispatcher as sender and new
 * EventArgs. Removing a listener drops its whole entry.
 */
using System;
using System.Collections.Generic;
using EventSystem;

namespace EventSystem
{
    public class EventDispatcher
    {
        /// <summary>
        /// The outer key is the event name. The inner key is the delegate, so the same method on
        /// the same target maps to one entry by delegate equality.
        /// </summary>
        protected Dictionary<string, Dictionary<Event.EventDelegate, Event>> _events = new Dictionary<string, Dictionary<Event.EventDelegate, Event>>();
        public EventDispatcher()
        {
        }

        public void DispatchEvent(string eventName)
        {
            if (_events.ContainsKey(eventName))
            {
                Dictionary<Event.EventDelegate, Event> el = _events[eventName];
                // Entries are copied to an array first, so a listener that adds or removes
                // listeners during dispatch does not change the collection being walked.
                Event[] eventsToCall = new Event[el.Count];
                el.Values.CopyTo(eventsToCall, 0);
                foreach (Event e in eventsToCall)
                {
                    e.call(this, new EventArgs());
                }
            }
        }

        public void AddEventListener(string eventName, Event.EventDelegate function)
        {
            if (!_events.ContainsKey(eventName))
            {
                _events.Add(eventName, new Dictionary<Event.EventDelegate, Event>());
            }

            // Adding the same delegate twice subscribes it twice to one entry, so each dispatch
            // calls it twice until it is removed.
            if (!_events[eventName].ContainsKey(function))
            {
                _events[eventName].Add(function, new Event());
            }

            _events[eventName][function].thisEvent += function;
        }

        public void AddThisEventListenerAndDeleteOthers(string eventName, Event.EventDelegate function)
        {
            // Any listeners already registered for the name are dropped and replaced by this one.
            _events[eventName] = new Dictionary<Event.EventDelegate, Event>();
            if (!_events[eventName].ContainsKey(function))
            {
                _events[eventName].Add(function, new Event());
            }
            _events[eventName][function].thisEvent += function;
        }

        public void RemoveEventListener(string eventName, Event.EventDelegate function)
        {
            if (!_events.ContainsKey(eventName))
            {
                return;
            }
            if (!_events[eventName].ContainsKey(function))
            {
                return;
            }

            _events[eventName].Remove(function);
        }

        public override string ToString()
        {
            string T = "\n";
            foreach (string eventName in _events.Keys)
            {
                T += "  [" + eventName + "]\n";
                foreach (Event.EventDelegate o in _events[eventName].Keys)
                {
                    string methodName = o.Method.Name;
                    string className = o.Method.DeclaringType.Name;
                    T += "      " + className + " . " + methodName + "()\n";
                }
            }
            return T;
        }
    }
}
