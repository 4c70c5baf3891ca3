/*
 * Keeps the camera above a moving target, leading it along x by the target's own speed and easing
 * there with SmoothDamp, while the z position copies the target's. Height rises as the target
 * moves away from the horizontal viewport centre. The roll sways slowly with a sine of time and
 * tilts with the target's depth.
 */
using UnityEngine;

public class CameraFollowTargetBasc : MonoBehaviour {

	public Transform target;
	public float angleMUL;
	private Quaternion wantedRot;
	private Quaternion currentRot;
	private Vector3 posV;
	private Vector3 currentPos;
	private Vector3 wantedPos;
	private float kPos;
	private float kPosV;
	private float xoldPos=float.NegativeInfinity;
	private float oldTime;
    private float speedTT;
	private float shakeForce;
	
	public Vector2 _zoomValue=new Vector2(0,0);
	private Vector2 _zoomTarget=new Vector2(0,0);
	
	void Start(){
		currentRot=transform.rotation;
		currentPos=transform.position;
		wantedPos=currentPos;
	}
	private float _zoomTime=0;
	
	void Update () {
		Vector2 screenPos=(Vector2)Camera.main.WorldToScreenPoint(target.position);
		Vector2 viewPos=(Vector2)Camera.main.WorldToViewportPoint(target.position);
		float dx=(viewPos.x-0.5f) *2f;
		
		float rotz=target.position.z/14f;
			
		float targV;
		// On the first frame there is no previous x, so the lead is zero instead of a difference
		// against NegativeInfinity.
		if(xoldPos==float.NegativeInfinity){
			targV=0;
		}else{
			// For example, moving 0.5 units in a 0.02 s frame gives 25 units/s, divided by 25 to
			// lead by 1 unit.
			targV=(target.position.x-xoldPos)/Time.deltaTime/25;
		}
		xoldPos=target.position.x;
		oldTime=Time.time;
		
		float targetPosX=target.position.x+targV;
		
		float posx=Mathf.SmoothDamp(transform.position.x,targetPosX,ref speedTT, 0.5f);
		
		// dx spans -1 to 1 across the viewport, so a target at either edge lifts the camera 3
		// units above 55 plus zoom.
		transform.position=new Vector3(posx,55f+Mathf.Abs(dx*3) + _zoomValue.x,target.position.z);
		
		shakeForce-=shakeForce/2f;
		transform.rotation = Quaternion.Euler((90+target.position.z*angleMUL),
                                              0.0f,
                                              -((dx+1)*Mathf.Sin(Time.time)+0.25f)*0.2f+ rotz);
		
		if(_zoomTarget.y>0){
			// The lerp factor grows as _zoomTime builds up relative to the duration held in
			// _zoomTarget.y.
			_zoomValue=Vector2.Lerp(_zoomValue,_zoomTarget,(_zoomTime/_zoomTarget.y)*Time.deltaTime);
			_zoomTime+=Time.deltaTime;
		}
	}
}
