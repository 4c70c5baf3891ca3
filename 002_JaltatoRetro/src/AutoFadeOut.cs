using UnityEngine;

public class AutoFadeOut : MonoBehaviour {

	protected float _timer=0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		_timer+=Time.deltaTime;
		// Holds for one second, then shrinks by 4 units per frame, not per second, and destroys
		// once X drops below zero.
		if (_timer < 1){
			return;
		}
		gameObject.transform.localScale-=Vector3.one*4;
		if (gameObject.transform.localScale.x < 0){
			Destroy(gameObject);
		}
	}
}
