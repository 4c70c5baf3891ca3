using UnityEngine;

public class RandomTurretGiratorz : MonoBehaviour {


public float currentV;
	public float elapsed;

	public float newpos;
	

	public bool positioning;

	public float walkTime = 5;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
