/*
 * At Awake, multiplies this object's particle emission rate by a factor chosen from the quality
 * level. For example, level 1 with a rate of 40 gives 20.
 */
using UnityEngine;

public class ParticleSystemScalerViaQuality : MonoBehaviour {

	private float globalQuality;

	ParticleSystem myPS;

	void Awake () {

		int quality = QualitySettings.GetQualityLevel();
		switch (quality) {
		case 0:
			this.globalQuality = 0.25f;
			break;
		case 1:
			this.globalQuality = 0.5f;
			break;
		case 2:
			this.globalQuality = 0.75f;
			break;
		case 3:
			this.globalQuality = 1;
			break;
		case 4:
			this.globalQuality = 1;
			break;
		case 5:
			this.globalQuality = 0.25f;
			break;
		default:
			break;
		}
	


		this.myPS = this.transform.particleSystem;

		if(this.myPS != null)
		{

			this.myPS.emissionRate *= this.globalQuality;

		}


	}

}
