/*
 * Each frame, turns the object a little toward target. Its local Y angle change since the last
 * frame, scaled by -50, becomes a pitch tilt on a look rotation that is offset 90 degrees in yaw.
 */
using UnityEngine;

public class InclinatorPro : MonoBehaviour {

	public Transform target;

		private float curY;
		private float oldY;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

				oldY  = curY;
				curY  = transform.localEulerAngles.y;

				float speed = - Mathf.DeltaAngle(curY, oldY) * 50;

				Debug.Log(speed);



				transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position) * Quaternion.Euler(0, 90, 0) * Quaternion.Euler(speed , 0,  0), Time.deltaTime * 1f);
	}

}
