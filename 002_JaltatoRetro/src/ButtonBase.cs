/*
 * Sprite base for buttons whose texture starts as "label".
 */
using UnityEngine;

public class ButtonBase : Sprite
{
	public ButtonBase ()
	{
		MainTexture = GUILibrary.Self.LoadTexture ("label");
	}



}
