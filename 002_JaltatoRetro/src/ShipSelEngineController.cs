using UnityEngine;


public class ShipSelEngineController : MonoBehaviour {
	
	
	public Transform engines;
	
	ParticleSystem[] psystems;
	
	void Awake(){
		// Emission starts off for every particle system under engines, so the engines stay dark
		// until TurnOn is called.
		psystems = engines.gameObject.GetComponentsInChildren<ParticleSystem>();	
		foreach(var ee in psystems)
			ee.enableEmission =false;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Re-enables emission on the systems cached in Awake; it does nothing if Awake has not run
	/// yet.
	/// </summary>
	public void TurnOn(){
		foreach(var ee in psystems)
			ee.enableEmission = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
