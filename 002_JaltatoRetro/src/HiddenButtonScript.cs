using UnityEngine;

using telvaTro.Events;
using telvaTro.Inputs;


// Implements some basic hidden buttons
//
public class HiddenButtonScript : StandardButtonScript{
	
	protected telvaTro.Inputs.IInputManager _InputManager;
	
	protected telvaTro.Events.IEventManager _EventManager;
	
	public override void Start () {
		base.Start();
		_InputManager = ApplicationManager.Services.Get<IInputManager>() as IInputManager;
		_EventManager = ApplicationManager.Services.Get<IEventManager>() as IEventManager;
	}
	
	public override void Update () {
		if (!_enabledUpdate){
			return;
		}

		base.Update();
		
		// Hover shows it even without focus; focus alone keeps it from being hidden but does not
		// show it.
		if (_InputManager.IsOver(gameObject)){
			OnRollOver();
		}else{
			if (!IsCurrent){
				OnRollOut();
			}
		}
	}
	
	public override void OnRollOver(){
		gameObject.renderer.enabled = true;
	}
	
	public override void OnRollOut(){
		gameObject.renderer.enabled = false;
	}
	
	public override void hMouseUp ()
	{
		//trigger click event on eventmanager, passing current object
		//this can be overridden to send particular event names
		base.hMouseUp ();
		// Errors from event listeners are logged so a failing handler cannot stop this button's
		// Update.
		try{		
			_EventManager.WriteEvent(gameObject,"OnClick");
		}catch (System.Exception e){
			Trace.LogError("ERROR on click:" + e);
		}
	}
}
