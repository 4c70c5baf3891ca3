using UnityEngine;


//button that follows the mouse while dragged
//and moves back to its original position when released
public class DraggableButtonScript : DroppableButtonScript {
	
	protected bool _dragging=false;
	
	protected Vector3 _originalPosition = Vector3.zero;
	
	protected Vector3 _screenPoint = Vector3.zero;
	
	protected Vector3 _dragOffset  = Vector3.zero;
	
	public DraggableButtonScript(){
	}
	
	public override void Start () {
	    base.Start();
	    // Recorded after base.Start so the rest position is the one at startup; it is taken again
	    // on a press while updates are paused.
	    _originalPosition = this.transform.position;
	}
	
	public override void Update () {
		if (!_enabledUpdate){
			return;
		}
		
		base.Update();
		if (_dragging){
			
			// Keeps the press-time depth so the button moves in a plane parallel to the screen.
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + _dragOffset;
            transform.position = curPosition;
		}
		else {
			//back to original position
			transform.position = Vector3.Lerp(transform.position,_originalPosition,10f * Time.deltaTime);
		}
	}

	public override void hMouseDown(){
		if (!_enabledUpdate){
			_originalPosition = this.transform.position;
		}

		_screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		_dragOffset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));
		// Pulls the dragged button three units along Vector3.back while held.
		_dragOffset += Vector3.back * 3;
		
		_dragging=true;
		
		base.hMouseDown();
	}
	public override void hMouseUpOut(){
		_dragging=false;
		base.hMouseUpOut();
	}
	public override void hMouseUp(){
		_dragging=false;
		// Release over the button raises MouseUpOut rather than MouseUp, so both release paths
		// look the same to listeners.
		base.hMouseUpOut();
	}
	
	
}
