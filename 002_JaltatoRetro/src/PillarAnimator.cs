using UnityEngine;
using JaltatoRetro;

/// <summary>
/// Replays the animation and its sound each time the animation stops.
/// </summary>
public class PillarAnimator : MonoBehaviour {

public Animation myAnimation;
private AudioSource myAudioSource;
	
	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	
		if(!myAnimation.isPlaying)
		{
			myAnimation.Play();

			JaltatoRetroAudio.Self.PlaySound("pillarrotate", transform.position);
		}

	}
}
