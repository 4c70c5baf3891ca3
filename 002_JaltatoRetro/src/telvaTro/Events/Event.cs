/*
 * Wraps one multicast event; call invokes every subscriber and throws if none is subscribed.
 */
using System;
namespace telvaTro.Events{
	public class Event
	{
		public delegate void EventDelegate(object from, EventArgs args);
		public event EventDelegate thisEvent;
		
		
		public Event ()
		{
		}
		
		public void call(object from, EventArgs args){
			thisEvent(from, args);
		}
		
	}

}
