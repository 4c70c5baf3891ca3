using UnityEngine;

/// <summary>
/// Rotates by rotSpeed degrees per second on each axis.
/// </summary>
public class PwRotate : MonoBehaviour {

	public Vector3 rotSpeed;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.Rotate (rotSpeed*Time.deltaTime);
	}
}
