/*
 * Makes an object pulse in size. Each axis of an offset moves at scaleSpeed units per second and
 * reverses direction when it reaches scaleMin or scaleMax, and the offset is added to the object's
 * original scale. Nothing changes while the child renderer is not visible.
 */
using UnityEngine;

public class Wobbler : MonoBehaviour {
	public Vector3 rotSpeed;
	public Vector3 scaleMin;
	public Vector3 scaleMax;
	public Vector3 scaleSpeed;
	
	protected Vector3 baseScale;
	protected Vector3 actualScale;
	protected Transform myTrans;
	protected Renderer myRenderer;
	
	// Use this for initialization
	void Start () {
		baseScale = transform.localScale;
		
		actualScale = scaleMin;
		
		myTrans = transform;
				
		myTrans.localScale = baseScale + actualScale;
		
		// Update reads this renderer every frame, so the object or one of its children must have a
		// Renderer.
		myRenderer = myTrans.GetComponentInChildren<Renderer>();

	}
	
	// Update is called once per frame
	void Update () {

		if(myRenderer.isVisible == false)
			return;

		actualScale += scaleSpeed * Time.deltaTime;
		
		// Clamps the value and flips the direction. Example: with min 0, max 0.2 and speed 0.5, an
		// offset of 0.19 after a 0.04 s frame would be 0.21, so it is clamped to 0.2 and the speed
		// becomes -0.5.
		if(actualScale.x > scaleMax.x){
			actualScale.x = scaleMax.x;
			scaleSpeed.x = -scaleSpeed.x;
		}
		else if (actualScale.x < scaleMin.x){
			actualScale.x = scaleMin.x;
			scaleSpeed.x = -scaleSpeed.x;
		}
		
		if(actualScale.y > scaleMax.y){
			actualScale.y = scaleMax.y;
			scaleSpeed.y = -scaleSpeed.y;
		}
		else if (actualScale.y < scaleMin.y){
			actualScale.y = scaleMin.y;
			scaleSpeed.y = -scaleSpeed.y;
		}
		
		if(actualScale.z > scaleMax.z){
			actualScale.z = scaleMax.z;
			scaleSpeed.z = -scaleSpeed.z;
		}
		else if (actualScale.z < scaleMin.z){
			actualScale.z = scaleMin.z;
			scaleSpeed.z = -scaleSpeed.z;
		}
		
		myTrans.localScale = baseScale + actualScale;
	}
}
