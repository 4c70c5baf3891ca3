/*
 * At Start, picks quality level 4 or 5 from maxQuality. It then maps the active level to
 * Shader.globalMaximumLOD and logs the result.
 */
using UnityEngine;

public class LODtester3 : MonoBehaviour {


	public bool maxQuality;

	// Use this for initialization
	void Start () {
	
		if(this.maxQuality == true)
		{
			QualitySettings.SetQualityLevel(4);
			Shader.globalMaximumLOD = 600;

		}
		else
		{
			 QualitySettings.SetQualityLevel(5);
		}

		switch(QualitySettings.GetQualityLevel())
		{
		case 0:
			Shader.globalMaximumLOD = 100;
			break;
		case 1:
			Shader.globalMaximumLOD = 250;
			break;
		case 2:
			Shader.globalMaximumLOD = 300;
			break;
		case 3:
			Shader.globalMaximumLOD = 500;
			break;
		case 4:
			Shader.globalMaximumLOD = 600;
			break;
		case 5:
			// Level 5 gets 200, which is below level 4's 600, even though it comes later in the
			// list.
			Shader.globalMaximumLOD = 200;
			break;
		default:
			Debug.Log("Quality setting fucked");
			break;
		}

		Trace.Log ("Shader global LOD = "+Shader.globalMaximumLOD);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
