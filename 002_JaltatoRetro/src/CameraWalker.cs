/*
 * Slides the main camera along +x at 5 units/s until startAfter seconds have passed. It then keeps
 * picking random points near where it started, eases towards each with SmoothDamp, and can face
 * lookatObject.
 */
using UnityEngine;

public class CameraWalker : MonoBehaviour {
	float v;
	bool positioning;
	Vector3 p;
	Vector3 currentPos;
	Vector3 currentV;
	Vector3 newpos;
	public Transform lookatObject;
	public float startAfter;
	float elapsed;
	bool sliding;
	public float k;
	float kUp;
	public float walkTime;
	// Use this for initialization
	void Start () {
		p=Camera.main.transform.position;
		sliding=true;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		elapsed+=Time.deltaTime;
		if(sliding){
			Camera.main.transform.position+=new Vector3(Time.deltaTime*5,0,0);
		}
		
		if(elapsed>startAfter){
			sliding=false;
			if(!positioning){
				// The point is drawn from a cube of half-size k around the start position p, not
				// around the current position.
				newpos=new Vector3(Random.Range(p.x-k,p.x+k),Random.Range(p.y-k,p.y+k),Random.Range(p.z-k,p.z+k));
				positioning=true;
			}
			if(positioning){
				Camera.main.transform.position=Vector3.SmoothDamp(Camera.main.transform.position,newpos,ref currentV,walkTime);
				if(lookatObject!=null){
					Camera.main.transform.LookAt(lookatObject.transform.position,Vector3.up);
				}
			}
			
			// Once the camera is within 1 unit, clearing positioning makes the next frame pick a
			// new point.
			if(Vector3.Distance(Camera.main.transform.position,newpos)<1.0f){
				positioning=false;
			}
		}
	}
}
