/*
 * Wraps one multicast delegate event; call invokes every subscribed handler with the sender and
 * arguments.
 */
using System;

namespace EventSystem	
{
	public class Event
	{
	    public delegate void EventDelegate(object from, EventArgs args);
	    public event EventDelegate thisEvent;
	    
	    public Event() {}
	    
	    public void call(System.Object from, EventArgs args)
	    {
	        thisEvent(from, args);
	    }
	}
}
