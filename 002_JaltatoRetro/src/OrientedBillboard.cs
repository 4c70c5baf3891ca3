/*
 * Drifts the object toward random points in a 30 by 30 square on the XZ plane around the world
 * origin. It picks a new point when it comes within 0.5 units. Debug rays show the direction to
 * the main camera and the per-frame movement, scaled by 50.
 */
using UnityEngine;

public class OrientedBillboard : MonoBehaviour {


	Vector3 direction;
	Vector3 oldPos;
	Vector3 curPos;

	Transform myTrans;

	Vector3 currentPos;
	Vector3 wantedPos;
	Vector3 vPos;

	Vector3 initial;

	Camera myCam;

	// Use this for initialization
	void Start () {
	
		myTrans = this.transform;

		initial = this.transform.localRotation.eulerAngles;

		Debug.Log(initial);

		myCam = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {

		float range = 15;


		currentPos = Vector3.SmoothDamp(currentPos, wantedPos, ref vPos, 2);

		// wantedPos starts at the origin, just like currentPos, so the first frame already finds
		// itself within 0.5 units and picks a real target.
		if(Vector3.Distance(currentPos, wantedPos) < 0.5f)
		{
			wantedPos = new Vector3(Random.Range(-range, range), 0, Random.Range(-range, range));
		}

		myTrans.position = currentPos;

		oldPos = curPos;
		curPos = myTrans.position;

		this.direction = curPos - oldPos;




		Vector3 towardsTarget = Camera.main.transform.position - myTrans.position;		

		Debug.DrawRay(curPos, towardsTarget);

		Debug.DrawRay (curPos, direction*50);


	}
}
