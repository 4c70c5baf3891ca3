/*
 * Spins the object about its local X axis at speed degrees per second.
 */
using UnityEngine;

public class DeathBloomRotate : MonoBehaviour {

	public float speed;
	Transform myTrans;
	// Use this for initialization
	void Start () {
		myTrans = transform;
	}
	
	// Update is called once per frame
	void Update () {
		myTrans.Rotate(new Vector3(speed * Time.deltaTime, 0, 0));
	}
}
