using UnityEngine;
using telvaTro.MVCScript;

public class AutoRotate : ScriptInstance {
	
	
	public Vector3 angle;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Spins at a fixed 4, 5 and 2 degrees per second; the angle field is not used here.
		gameObject.transform.Rotate(Time.deltaTime*4,Time.deltaTime*5,Time.deltaTime*2);
	}
}
