using UnityEngine;

public class Wavvino : MonoBehaviour {
	
	
	public Material waveMaterial;
	
	public float timeSpeed;
	
	float myTime;
	
	float intensity;
	float frequency;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Time is accumulated here rather than read from Time.time, so timeSpeed can scale the
		// wave speed and the value is fed to the material's _MyTime.
		myTime += Time.deltaTime*timeSpeed;
		waveMaterial.SetFloat("_MyTime",myTime);
		
	}
}
