/*
 * Blinks this object's renderer: visible for ONtime seconds, hidden for OFFtime seconds, each
 * phase timed from when it began.
 */
using UnityEngine;

public class Lampeggio : MonoBehaviour
{
    public float ONtime;
    public float OFFtime;

    private float elapsed;

    private bool acceso;
    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	    elapsed += Time.deltaTime;
	    // acceso starts false, so the first phase is an OFFtime wait with the renderer left as it
	    // was.
	    if (acceso && elapsed > ONtime)
	    {
	        elapsed = 0;
	        acceso = false;
            transform.renderer.enabled = acceso;
	    }
	    if (!acceso && elapsed > OFFtime)
        {
            elapsed = 0;
            acceso = true;
            transform.renderer.enabled = acceso;
	    }
	}
}
