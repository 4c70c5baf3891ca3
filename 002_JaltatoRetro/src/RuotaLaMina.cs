/*
 * Spins the object on random per-axis rates between 0 and 3. The spin is scaled by the distance
 * moved since the last frame, times deltaTime and speedMul, so it turns only while moving.
 */
using UnityEngine;

public class RuotaLaMina : MonoBehaviour {


		public float speedMul;

		private Vector3 oldPos;

		private Vector3 currentPos;

		private  float speed;

		Transform myTrans;


		Vector3 angles;


	// Use this for initialization
	void Start () {
	

		myTrans = transform;

		angles = new Vector3(Random.Range(0f, 3f), Random.Range(0f, 3f), Random.Range(0f, 3f));
	}
	
	// Update is called once per frame
	void Update () {
	

		// On the first frame both positions start at zero, so the first step measures the distance
		// from the world origin.
		oldPos = currentPos;
		currentPos = myTrans.position;



		speed = Vector3.Distance (currentPos, oldPos)*Time.deltaTime * speedMul ;

		myTrans.Rotate(angles * speed);



	}
}
