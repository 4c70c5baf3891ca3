/*
 * Event service contract. Listeners are added or removed by dispatcher, event name, listener and
 * handler name. An event can also be read as a bool or written, which returns a string, optionally
 * removing other events.
 */
using UnityEngine;


using telvaTro.Services;

namespace telvaTro.Events
{
	public interface IEventManager : IService{

		void AddEventListener(object dispatcher, string eventName, object listener, string HandlerName);
		
		void RemoveEventListener(object dispatcher, string eventName, object listener, string HandlerName);
		
		bool ReadEvent(object dispatcher, string eventName);
		
		string WriteEvent(object dispatcher, string eventName);
		
		string WriteEventRemovingOther(object dispatcher, string eventName, string removeEventsContaining);
		
	}
}
