// Stand-in for the GameAnalytics Unity SDK: design and quality events are written to the log instead of being sent.
using UnityEngine;

public static class GA
{
	public static readonly GA_API API = new GA_API();
}

public class GA_API
{
	public readonly GA_Design Design = new GA_Design();
	public readonly GA_Quality Quality = new GA_Quality();
}

public class GA_Design
{
	public void NewEvent(string eventName)
	{
		Debug.Log("GA Design: " + eventName);
	}

	public void NewEvent(string eventName, Vector3 trackPosition)
	{
		Debug.Log("GA Design: " + eventName + " at " + trackPosition);
	}
}

public class GA_Quality
{
	public void NewEvent(string eventName)
	{
		Debug.Log("GA Quality: " + eventName);
	}
}
