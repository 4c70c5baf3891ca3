using UnityEngine;

public class Ruotazzami : MonoBehaviour {


		public float radius;

		public float speed;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		float ram = Mathf.Sin(Time.time);
		// The sine of time, ram, shifts the phase back and forth, so the circle of the given
		// radius is not run at an even speed.
		this.transform.position = new Vector3(Mathf.Sin(Time.time*speed+ram*3)*radius,0,Mathf.Cos(Time.time*speed+ram*3)*radius);


		
	}
}
