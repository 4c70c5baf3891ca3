/*
 * Colours each legacy emitter particle by height, blending from cloudColor to cloudHightlight.
 */
using UnityEngine;

public class VolumetricCloudsScript : MonoBehaviour {
	
	public float offset = 0.2f;
	public float cloudHeight = 60.0f;
	
	public Color cloudColor;
	public Color cloudHightlight;
	
	public float myHeight;
	
	private float particleHeight;
	private float cloudAlt;
	
	private Particle[] particles;
	
	void FixedUpdate()
	{
		cloudAlt = transform.position.y - myHeight; // compute relative cloud height
		
		particles = particleEmitter.particles;
		
		for (int i=0; i < particles.Length; i++) 
		{
			// A particle cloudHeight above cloudAlt gives 1 - offset, so 0.8 with the defaults;
			// Lerp clamps the result to 0..1.
			particleHeight = ((particles[i].position.y - cloudAlt) / cloudHeight) - offset;
			
			particles[i].color = Color.Lerp(cloudColor, cloudHightlight, particleHeight);
			
		}
		
		// The particles are copies, so the edited array must be written back.
		particleEmitter.particles = particles;
	}
	
}
