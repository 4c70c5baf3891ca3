/*
 * Unity start-up component whose Start hook currently does no work.
 */
using UnityEngine;

public class Init : MonoBehaviour {
	
	private bool first=true;


	void Start () {

	}	
}
