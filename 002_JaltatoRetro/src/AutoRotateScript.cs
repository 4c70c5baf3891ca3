using UnityEngine;

public class AutoRotateScript : MonoBehaviour {
    public bool randomStart=true;
	public Vector3 rotationVector=Vector3.zero;
	// Use this for initialization
	void Start () {
        if(randomStart) {
            // Random starting orientation so that copies don't spin in step.
            gameObject.transform.localRotation = Quaternion.Euler(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
        }
	}
	
	// Update is called once per frame
	void Update () {
		// rotationVector is in degrees per second.
		gameObject.transform.Rotate(rotationVector*Time.deltaTime);
	}
}
