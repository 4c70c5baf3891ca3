using System;
using UnityEngine;
using telvaTro.MVCScript;
using telvaTro.Accessibiliy;

// Accessible script
//
// 3D nodes can make use of this script to be
// registered in the accessibility focus manager.
// 
public class AccessibleScript : ScriptInstance, IAccessibilityFocusableElement
{
	protected bool _Added=false;
	protected bool _screenQueryFlipY = false;
	protected bool _screenQueryFlipX = false;
	
	//true if this node is the one with mouse or kb control
	protected bool _isCurrent;
	
	//standard init based on this value
	public bool AddToFocusManagerOnStart = true;
	
	//true if we are to process the enable/disable boolean
	protected bool _enabledUpdate=true;
	
	public AccessibleScript()
	{
	}
	
	public virtual void Start()
	{
		Initialize();
	}
	
	public virtual void Update()
	{
	}
	
	//initialize common params
	protected void Initialize(){
		// With AddToFocusManagerOnStart off, the caller must call AddToFocusManager itself.
		if (!AddToFocusManagerOnStart){
			return;
		}
		AddToFocusManager();
	}
	
	//invoked when the gameobject is deactivated
	public virtual void OnDisable(){
		// Deactivation unregisters and clears IsCurrent, so a hidden node never keeps focus.
		RemoveFromFocusManager();
	}
	
	public void AddToFocusManager(){
		if (_Added){
			return;
		}
		AccessibilityManager.Self.AddToFocusManager(this);
		_Added = true;
	}

	public void RemoveFromFocusManager(){
		if (!_Added){
			return;
		}
		IsCurrent=false;
		// The manager may already be gone during shutdown, so removal is skipped then but _Added
		// is still cleared.
		if (AccessibilityManager.Self!=null){
			AccessibilityManager.Self.RemoveFromFocusManager(this);
		}
		_Added = false;
	}
	
	// accessibility
	// ------------------

	// When this node is actived, this method is called.
	//
	// You can use the current flag to check if this element
	// is the current focused.
	// 
	public virtual void OnAccessibilityMousePressing(){
	}
	public virtual void OnAccessibilityMouseDown(){
	}
	
	public virtual void OnAccessibilityMouseUp(){
	}
	
	public virtual void OnAccessibilityKeyOk()
	{
		Trace.Log("ACC" + Time.time);
		
	}
	

	#region IAccessibilityFocusableElement implementation

	public bool IsCurrent {
		get {
			return _isCurrent;
		}
		set {
			_isCurrent = value;
		}
	}
	
	/// <summary>
	/// Screen position used by the focus manager to navigate between nodes; a disabled node reports
	/// 0,0.
	/// </summary>
	public virtual Vector2 ScreenCoordinates 
	{
		get { 
			try{
				
				//if disabled, this point will be invisible from screen
				//elsewhere would be 0,0
				if (!enabled){
					return Vector3.zero;
				}
				
				if (gameObject==null){
					return Vector2.zero;
				}
				
				// Throws if there is no main camera; the catch below then unregisters and destroys
				// this script and reports 0,0.
				Vector2 q = (Camera.main.WorldToScreenPoint(gameObject.transform.position));
	
				if (_screenQueryFlipY){
					q.y *= -1;
				}
				
				if (_screenQueryFlipX){
					q.x *= -1;
				}
				
				return q;
			} 
			catch (Exception e)
			{
				Trace.Log("error=" + e.Message);
				RemoveFromFocusManager();
				Destroy(this);
			}
			
			return Vector2.zero;		
		}
	}
	
	/// <summary>
	/// These only gate the per-frame Update of subclasses; they do not touch the MonoBehaviour
	/// enabled flag.
	/// </summary>
	public virtual void Disable()
	{
		_enabledUpdate=false;
	}
	
	public virtual void Enable()
	{
		_enabledUpdate=true;
	}
	
	#endregion
}
