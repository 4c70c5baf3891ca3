/*
 * Collects every collider under this object, including those on inactive children, when it awakes.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestroyCollidersByLevel : MonoBehaviour {
	public List<string> myLevels;
	public bool _____DEBUG_____ = false;
	public bool levelNameFound = false;
	public string currentLevelName;


	UnityEngine.Collider[] colliders;
	float elapsed;
	// Use this for initialization
	void Awake () {
		colliders = this.GetComponentsInChildren<UnityEngine.Collider>(true);
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
	}
}
