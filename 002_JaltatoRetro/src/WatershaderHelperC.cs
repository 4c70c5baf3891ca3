/*
 * Each frame copies sunDir's forward vector into this renderer's material as _WorldLightDir.
 */
using UnityEngine;

public class WatershaderHelperC : MonoBehaviour
{
    public Transform sunDir;
	private Material mat;

	void Start ()
	{
		mat = renderer.material;
	}
	
	void Update ()
	{
		mat.SetVector("_WorldLightDir", sunDir.forward);
	}
}
