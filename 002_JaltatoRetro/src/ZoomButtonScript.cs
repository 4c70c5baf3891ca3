/*
 * Button that toggles between its start rest scale and position and a doubled _originalScale at a
 * fixed position. ZoomInOrOut flips the state, and the roll handlers ease the position toward the
 * current target each frame.
 */
using UnityEngine;

public class ZoomButtonScript : StandardButtonScript {
	
	protected bool _initialized = false;
	
	protected bool _zoomState = false;
	
	protected Vector3 _realOriginalScale;
	
	protected Vector3 _realOriginalPosition;
	
	protected Vector3 _targetPosition;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		// Start values are captured once; _initialized makes Reset ignore calls made before Start.
		_realOriginalScale = _originalScale;
		_realOriginalPosition = gameObject.transform.localPosition;
		
		_targetPosition = _realOriginalPosition;
		_initialized = true;
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
	}
	
	public virtual void ZoomInOrOut(object sender, System.EventArgs args){
		if (!_zoomState){
			// This doubles the current _originalScale, which holds the start scale whenever the
			// button is zoomed out.
			_originalScale = _originalScale*2;
			_targetPosition = new Vector3(-0.001588713f,0.02549851f,-8);
		 } else {
			 _originalScale = _realOriginalScale;
			 _targetPosition = _realOriginalPosition;
		 }
		
		_zoomState = !_zoomState;
	}
	
	public override void OnRollOver(){
		base.OnRollOver();
		// StandardButtonScript calls one of the two roll handlers on every enabled frame, so the
		// easing continues whether or not the button is hovered.
		gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,_targetPosition,10*Time.deltaTime);
	}
	public override void OnRollOut(){
		base.OnRollOut();
		gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,_targetPosition,10*Time.deltaTime);
	}
	
	public void Reset()
	{
		if (_initialized){
			_originalScale = _realOriginalScale;
			_targetPosition = _realOriginalPosition;
			// Reset snaps straight to the start values instead of easing.
			gameObject.transform.localPosition = _realOriginalPosition;
			gameObject.transform.localScale = _realOriginalScale;
			
			_zoomState = false;
		}
	}
}
