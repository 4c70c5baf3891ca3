/*
 * Accessible element that polls the input manager on each enabled frame and turns hover and press
 * state into virtual handlers and events. Down, up and pressing fire only while the pointer is
 * over the object; a release elsewhere fires MouseUpOut. A mouse down also gives this element
 * accessibility focus. The keyboard OK action is handled as a mouse up.
 */
using UnityEngine;

// Encapsulates all UI elements that can raise events

using telvaTro.Inputs;
using telvaTro.Accessibiliy;

public class TouchButton: AccessibleScript
{
	protected IInputManager InputManager;

	public delegate void MouseEvent(object sender, System.EventArgs e);

	/// <summary>
	/// Mouse down event, fired when the button is clicked
	/// </summary>
	public event MouseEvent MouseDown;
	
	public event MouseEvent MouseUp;
	
	/// <summary>
	/// Occurs when mouse [over] is relased
	/// </summary>
	public event MouseEvent MouseUpOut;
	
	public event MouseEvent MousePressing;
	
	protected bool _over=false;

	public override void Start()
	{
		base.Start();
		InputManager = ApplicationManager.Services.Get<IInputManager>() as IInputManager;
	}
	
	public override void Update ()
	{		
		if (!_enabledUpdate){
			return;
		}
		
		if (InputManager.IsOver(gameObject)){
			_over = true;
			// The three checks are independent, so a single frame can fire more than one handler.
			if (InputManager.IsMouseDown()){
				hMouseDown();
			}
			if (InputManager.IsMouseUp()){
				hMouseUp();
			}
			if (InputManager.IsMousePressing()){
				hMousePressing();
			}
		}else{
			_over=false;
			if (InputManager.IsMouseUp()){
				hMouseUpOut();
			}
		}	
	}
		
	public virtual void hMouseDown(){
		IAccessibilityManager accm = ApplicationManager.Services.Get<IAccessibilityManager>() as IAccessibilityManager;
		accm.SetFocus(this);
		
		if (MouseDown != null){
			MouseDown(this,null);
		}
	}
	
	public virtual void hMouseUp(){
		if (MouseUp != null){
			MouseUp(this,null);
		}
	}
	
	public virtual void hMouseUpOut(){
		if (MouseUpOut != null){
			MouseUpOut(this,null);
		}
	}
	
	public virtual void hMousePressing(){
		if (MousePressing != null){
			MousePressing(this,null);
		}
	}
	
	/// <summary>
	/// The keyboard OK action reuses the mouse up path, so MouseUp listeners fire for keyboard
	/// activation too.
	/// </summary>
	public override void OnAccessibilityKeyOk ()
	{
		hMouseUp();
	}
}
