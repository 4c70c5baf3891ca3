/*
 * Empty component whose Start and Update hooks do nothing.
 */
using UnityEngine;

using telvaTro;

public class TouchTester : MonoBehaviour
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
