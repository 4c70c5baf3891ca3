/*
 * Caps the global shader LOD at 200 when the scene starts.
 */
using UnityEngine;

public class Fenveto0coso : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Shader.globalMaximumLOD = 200;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
