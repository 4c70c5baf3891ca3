/*
 * Keeps this object facing the main camera each frame.
 */
using UnityEngine;

public class BillboardPlane : MonoBehaviour {

	private Transform camTrans;
	private Transform myTrans;
	// Use this for initialization
	void Start () {
		myTrans = transform;

		
	}
	
	// Update is called once per frame
	void Update () {
		// The camera is fetched lazily, and the frame that finds it skips turning.
		if(camTrans == null){
			camTrans = Camera.main.transform;
			return;
		}

		myTrans.LookAt(camTrans.position, Vector3.up);
		
	}
}
