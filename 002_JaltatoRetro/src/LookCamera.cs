/*
 * Turns this object each frame to face the main camera's position.
 */
using UnityEngine;

public class LookCamera : MonoBehaviour {
	
	void Update () {
		transform.LookAt(Camera.main.transform.position);
	}
}
