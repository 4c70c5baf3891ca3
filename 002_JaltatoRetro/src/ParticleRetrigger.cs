/*
 * Restarts the assigned particle system whenever it stops, so it replays continuously.
 */
using UnityEngine;

public class ParticleRetrigger : MonoBehaviour {

	public ParticleSystem ps;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(ps.isPlaying == false){
			ps.Play();
		}
	}
}
