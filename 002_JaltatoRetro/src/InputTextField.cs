/*
 * Editable text field that draws a text area under its world matrix, reacts to Enter through
 * OnPressEnter, runs CheckText every draw and pulls keyboard focus back to itself.
 */
using UnityEngine;

public class InputTextField : TextField
{	
	protected bool OnLoadFlag = true;
	public 	InputTextField()
	{
	}
	protected override void DrawTextField()
	{
		Matrix4x4 prevGUIMatrix = GUI.matrix;
		GUI.matrix = _WorldMatrix;
		
		_Rectangle = new Rect( 0, 0, Width, Height ); 
		
		int controlID = GUIUtility.GetControlID(FocusType.Keyboard);
		
		GUI.SetNextControlName("GUI" + ElementName);
		Text = GUI.TextArea( _Rectangle, Text, MaxLen);
		GUI.matrix = prevGUIMatrix;
		// Enter in a TextArea inserts a newline, so its presence signals the press; the newline
		// remains in Text.
		if(Text.Contains("\n"))
		{
			OnPressEnter();

		}
		CheckText();
		// Named control keeps focus so typing always goes to this field.
		if(GUIUtility.keyboardControl != controlID)
			GUI.FocusControl("GUI" + ElementName);
	}
	
	protected virtual void CheckText()
	{
	}
	
	public virtual void OnPressEnter()
	{
		
	}
}
