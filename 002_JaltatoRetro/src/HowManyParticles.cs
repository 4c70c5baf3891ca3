/*
 * On each LateUpdate, copies this object's live particles into a 1000-slot buffer. The returned
 * count, which is at most 1000, is exposed in ParticlesNum.
 */
using UnityEngine;

public class HowManyParticles : MonoBehaviour {

	
ParticleSystem myPS;

	public int ParticlesNum;

ParticleSystem.Particle[] particles = new ParticleSystem.Particle[1000];

	// Use this for initialization
	void Start () {
		
		myPS = transform.particleSystem;

		particles = new ParticleSystem.Particle[1000];

		
	}


	void LateUpdate() {

		if(!myPS)
		{
			return;
		}
		
		ParticlesNum = myPS.GetParticles (particles);

	}

}
