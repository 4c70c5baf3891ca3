using UnityEngine;

public class AutoMoveToScript : MonoBehaviour {
	public Vector3 Target=new Vector3(50,0,0);
	public float Speed=3;
	// Use this for initialization
	void Start () {
		// Target is given as an offset and turned into an absolute position at start.
		Target=gameObject.transform.position+Target;
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.position=Vector3.Lerp(gameObject.transform.position,Target,Speed*Time.deltaTime);
		// The script stops once it is within about 2.24 units, since the squared distance is under
		// 5; lerping alone would never quite arrive.
		if((gameObject.transform.position-Target).sqrMagnitude<5){
			Destroy(this);
		}
	}
}
