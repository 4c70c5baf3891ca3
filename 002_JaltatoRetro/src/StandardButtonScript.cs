/*
 * Base button that, on each enabled frame, calls OnRollOver while the roll flag is set or the
 * element is focused, and calls OnRollOut otherwise. It then runs the TouchButton input handling.
 * _rolling changes only through the RollOver and RollOut handlers.
 */
using UnityEngine;



public class StandardButtonScript : TouchButton{
	
	public object Info;

	protected Color StandardColor=Color.white;
	
	protected Vector3 _originalScale;
	
	protected bool _rolling=false;
	
	protected Transform Scale9Child;
	
	public StandardButtonScript(){
	}
	
	public override void Start () {
		base.Start();
		// Rest scale is captured after base start so subclasses can read or replace it.
		_originalScale = gameObject.transform.localScale;
	}
	
	public override void Update () {
		if (!_enabledUpdate){
			return;
		}
		
		if (gameObject != null){
			
			if (_rolling || IsCurrent){
				OnRollOver();
			}else{
				OnRollOut();
			}
			UpdateAccessibility();
		}
		
		base.Update();
	}
	
	// fired from MachineText event
	public virtual void RollOver(object sender, System.EventArgs e){
		_rolling = true;
	}
	
	// fired from MachineText event
	public virtual void RollOut(object sender, System.EventArgs e){
		_rolling = false;
	}
	
	public virtual void OnRollOver(){
	}
	
	public virtual void OnRollOut(){
	}
	
	#region accessibility
	
	protected virtual void UpdateAccessibility()
	{
	}
	
	#endregion
}
