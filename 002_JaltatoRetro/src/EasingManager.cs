/*
 * Keeps the running easings and advances them once a frame with Time.deltaTime. Nothing in the
 * game ticks it, so it makes its own GameObject with an updater component the first time an easing
 * is added (and again after a level load has destroyed it). The game's pause does not stop it:
 * several screens change state in an easing's completion while paused.
 */
using System.Collections.Generic;
using UnityEngine;

public static class EasingManager
{
	private static List<Easing> _easings = new List<Easing>();
	private static Updater _updater;

	public class Updater : MonoBehaviour
	{
		void Update()
		{
			EasingManager.update(Time.deltaTime);
		}
	}

	internal static void addEasing(Easing easing)
	{
		if (_updater == null)
		{
			_updater = new GameObject("EasingManager").AddComponent<Updater>();
		}
		_easings.Add(easing);
	}

	/// <summary>
	/// Takes the easing out without calling its removed handler.
	/// </summary>
	internal static bool dropEasing(Easing easing)
	{
		if (easing.removed) return false;
		easing.removed = true;
		return _easings.Remove(easing);
	}

	/// <summary>
	/// Stops a running easing and calls its removed handler; an easing that has already ended is
	/// left alone.
	/// </summary>
	public static void removeEasing(Easing easing)
	{
		if (easing != null && dropEasing(easing))
		{
			easing.notifyRemoved();
		}
	}

	public static void removeEasingGroup(string group)
	{
		foreach (Easing easing in _easings.ToArray())
		{
			if (easing.group == group) removeEasing(easing);
		}
	}

	public static void removeAllEasings()
	{
		foreach (Easing easing in _easings.ToArray())
		{
			removeEasing(easing);
		}
	}

	/// <summary>
	/// Easings added during this pass start on the next frame.
	/// </summary>
	internal static void update(float dt)
	{
		foreach (Easing easing in _easings.ToArray())
		{
			if (easing.removed) continue;
			if (easing.update(dt)) dropEasing(easing);
		}
	}
}
