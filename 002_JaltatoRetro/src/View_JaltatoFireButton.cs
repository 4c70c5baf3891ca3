/*
 * A touch button that registers under the stick-move focus target.
 */
using UnityEngine;

public class View_JaltatoFireButton : View_ButtonTouch
{
	public View_JaltatoFireButton (string iconName, string rolloverName) : base (iconName, rolloverName)
	{
		FocusTarget = FocusManager.FocusTarget.StickMove;
	}
}
