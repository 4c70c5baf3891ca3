/*
 * The on-screen touch joystick area; MobileControls switches it on and off with its buttons.
 */
using UnityEngine;

public class VirtualJoystickRegion : MonoBehaviour
{
	public void EnableJoystick()
	{
		enabled = true;
	}

	public void DisableJoystick()
	{
		enabled = false;
	}
}
