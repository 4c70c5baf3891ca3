using UnityEngine;

/// <summary>
/// Keeps this object facing the target every frame, with world up as the up axis.
/// </summary>
public class CameraLookAtCHK : MonoBehaviour {
	
	public Transform target;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(target,Vector3.up);
	}
}
