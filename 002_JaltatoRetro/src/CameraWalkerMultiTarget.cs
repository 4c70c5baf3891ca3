/*
 * Works like a single-target camera walker, but on each new point it also picks a random entry of
 * lookatObjects. The look point is smoothed separately, so the view pans between targets.
 */
using UnityEngine;

public class CameraWalkerMultiTarget : MonoBehaviour {
	float v;
	bool positioning;
	Vector3 p;
	Vector3 currentPos;
	Vector3 currentV;
	Vector3 newpos;
	public Transform[] lookatObjects;
	public float startAfter;
	float elapsed;
	bool sliding;
    int currentObj;
	public float k;
	float kUp;
	public float walkTime;
	
	Vector3 newlook;
	Vector3 oldlook;
	Vector3 currentLook;
	Vector3 vlook;
	
	// Use this for initialization
	void Start () {
		p=Camera.main.transform.position;
		sliding=true;
		// With startAfter forced to zero, the slide ends on the first frame where elapsed is above
		// zero.
		startAfter=0;
		// lookatObjects needs at least one entry, or Start throws.
		currentLook=lookatObjects[0].transform.position;
		oldlook=currentLook;
		newlook=oldlook;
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
				newpos=new Vector3(Random.Range(p.x-k,p.x+k),Random.Range(p.y-k,p.y+k),Random.Range(p.z-k,p.z+k));
				// The int overload of Random.Range excludes its maximum, so any index from 0 to
				// Length-1 can come up.
				currentObj=Random.Range(0,lookatObjects.Length);
				Vector3 target=lookatObjects[currentObj].position;
				oldlook=newlook;
				newlook=lookatObjects[currentObj].transform.position;
				positioning=true;
			}
			if(positioning){
				Camera.main.transform.position=Vector3.SmoothDamp(Camera.main.transform.position,newpos,ref currentV,walkTime);
				// Easing the look point with its own velocity vlook avoids snapping the view when
				// the target changes.
				currentLook=Vector3.SmoothDamp(currentLook,newlook,ref vlook,walkTime);
				Camera.main.transform.LookAt(currentLook,Vector3.up);
			}
			
			if(Vector3.Distance(Camera.main.transform.position,newpos)<1.0f){
				positioning=false;
			}
		}
	}
}
