using UnityEngine;

public class AutoAddForceScript : MonoBehaviour {

    public bool random=true;
    public float mul=1;
	// Use this for initialization
	void Start () {
        if(random) {
            // Random ranges are skewed toward positive x and z and negative y, and mul scales both
            // the push and the spin.
            rigidbody.AddForce(new Vector3(Random.Range(-10, 20), Random.Range(-30, 10), Random.Range(-10, 20)) * mul);
            rigidbody.AddTorque(new Vector3(Random.Range(-40, 40), Random.Range(-40, 40), Random.Range(-40, 40)) * mul);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
