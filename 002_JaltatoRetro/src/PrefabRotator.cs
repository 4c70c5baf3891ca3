using UnityEngine;

/// <summary>
/// Rotates by speed degrees per second on each axis.
/// </summary>
public class PrefabRotator : MonoBehaviour {
	public Vector3 speed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(speed*Time.deltaTime);
	}
}
