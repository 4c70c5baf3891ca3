/*
 * Spins the object about its local up axis and drives its material. The sun direction comes from a
 * transform in FixedUpdate, cloud rotation from elapsed time, and an optional sine-wave parallax
 * bias.
 */
using UnityEngine;

public class MyEarthBehaviour : MonoBehaviour
{
	public Transform sunLight;
	public float myRotation = 1.0f;
	
	public float cloudsSpeed;

	
	public float animCloudsBiasSpeed;
	public float animCloudsBiasScale;
	
	private Material myMaterial;
	
	void Start()
	{
		// renderer.material gives this renderer its own material instance, so the shader values
		// set below affect only this object.
		myMaterial = this.transform.renderer.material;
	}
	void FixedUpdate()
	{
		if(sunLight != null)
		{
			myMaterial.SetVector("_SunDirection", sunLight.forward);
		}
	}
	
	void Update()
	{
		myMaterial.SetFloat("_CloudsRotate", Time.time / 10000.0f * cloudsSpeed);
		
		if(animCloudsBiasScale != 0.0f)
		{
			myMaterial.SetFloat("_ParallaxBias", Mathf.Sin(Time.time / animCloudsBiasSpeed) * animCloudsBiasScale);
		}
		
		this.transform.RotateAroundLocal(Vector3.up, Time.deltaTime * myRotation);
	}
}
