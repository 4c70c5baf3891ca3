/*
 * Starts the scene at shader LOD 200, shows that value in a GUI text and forces quality level 5.
 */
using UnityEngine;

public class LODtester : MonoBehaviour {

	public GUIText gt;
	public GUIText qual;
	public int LOD;

	public float elapsed = 0;
	// Use this for initialization
	void Start ()
	{
		LOD = 200;
		Shader.globalMaximumLOD = LOD;
		gt.text = LOD.ToString ();

		QualitySettings.SetQualityLevel (5);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
