using UnityEngine;

public class ShaderLODTester : MonoBehaviour {

	public int LOD;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Sets the global shader LOD every frame. This overrides anything else that sets it.
		Shader.globalMaximumLOD = LOD;
	}
}
