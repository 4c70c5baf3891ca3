/*
 * Reports the left, right and middle mouse buttons combined: OnPressing while any is held, OnDown
 * and OnUp only in the frame any goes down or up.
 */
using UnityEngine;

namespace telvaTro.Accessibiliy
{
	/// <summary>
	/// A Class for managing the mouse event
	/// </summary>
	public class AccessibilityMouse
	{
		public AccessibilityMouse()
		{
		}
		
		public bool OnPressing()
		{
			return Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2);
		}
		
		public bool OnDown()
		{
			return Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2);
		}
		
		public bool OnUp()
		{
			return Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2);
		}
	}
}
