using UnityEngine;

public class EngineAnimScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Wobbles the shader tiling around 3.5 on X and 4.5 on Y by ±0.5 to make the engine glow
		// flicker.
		renderer.material.SetFloat("_Xtiles", 3.5f + Mathf.Cos(Time.time*100f)/2f);
		renderer.material.SetFloat("_Ytiles", 4.5f + Mathf.Sin(Time.time*200f)/2f);
	}
}
