/*
 * Turns the object each frame about the axis (x, y, z) at a rate of w per second.
 */
using UnityEngine;

public class SatelliteBGBehaviour : MonoBehaviour {

	private Transform myTransform;
	public float x;
	public float y;
	public float z;
	public float w;


	void Start () {
		// Cached once here, and Update relies on Start having run first.
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		myTransform.RotateAround(new Vector3(x, y, z), w * Time.deltaTime);
	}
}
