using UnityEngine;

/// <summary>
/// Spins around local up at a speed picked once between speedMin and speedMax.
/// </summary>
public class Grinder_BG_rotator : MonoBehaviour {
	public float speedMin;
	public float speedMax;
	
	private float s;
	
	// Use this for initialization
	void Start () {
		s=Random.Range(speedMin,speedMax);
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.RotateAroundLocal(Vector3.up,Time.deltaTime*(s));
	
	}
}
