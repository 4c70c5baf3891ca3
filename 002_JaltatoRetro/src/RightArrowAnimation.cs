using UnityEngine;

public class RightArrowAnimation : MonoBehaviour {
	
	protected Vector3 _originalPosition;
	
	// Use this for initialization
	void Start () {
		_originalPosition = gameObject.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Oscillates ±5 units about the start point, about 1.6 times per second.
		gameObject.transform.localPosition = _originalPosition + Vector3.right*
			Mathf.Sin(Time.time*10)*5;
		
	}
}
