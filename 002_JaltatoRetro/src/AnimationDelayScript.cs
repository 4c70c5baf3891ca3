using UnityEngine;

/// <summary>
/// Plays the object's animation once delay seconds have passed, then removes itself.
/// </summary>
public class AnimationDelayScript : MonoBehaviour {

	public float delay;
	float _time;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		_time+=Time.deltaTime;
		if(_time>delay){
			gameObject.animation.Play();
			Destroy(this);
		}
	}
}
