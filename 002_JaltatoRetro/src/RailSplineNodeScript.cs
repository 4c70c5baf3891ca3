using UnityEngine;

/// <summary>
/// Marker component for spline nodes; it does nothing at runtime.
/// </summary>
public class RailSplineNodeScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
