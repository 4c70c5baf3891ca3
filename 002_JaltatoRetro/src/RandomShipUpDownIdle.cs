/*
 * Makes the object drift idly around its start position, taking a random target, easing toward it
 * with SmoothDamp, and taking a new one once within 0.1 units. When rotateme is set, its x angle
 * also swings to a random angle and back to the start angle, step by step in a small state machine
 * kept in statrot.
 */
using System;
using UnityEngine;

public class RandomShipUpDownIdle : MonoBehaviour
{
    public float deltaCameraStareMin = 2f;
    public float deltaCameraStareMax = 12f;

    public bool positioning;
    public float walkTime = 5f;
    public float deltaCameraStare;

    public Vector3 currentV;

    public float elapsed;

    public Vector3 newpos;

    public Vector3 myStartPos;

    public float myRot;
    public float curRot;
    public float wantRot;

    public float v1;
    public float v2;

    public string statrot;

    public bool rotateme = false;

    
    // Use this for initialization
	void Start ()
	{
	    myStartPos = transform.position;
	    myRot = transform.eulerAngles.x;
	    curRot = myRot;
	}
	
	// Update is called once per frame
	void Update () {
	    elapsed += Time.deltaTime;
	    if (!positioning)
	    {
	        // Targets lie within ±d on x, 0 to +d on y, and -3 to -3+d on z from the start, where
	        // d is deltaCameraStare; d is re-rolled after the target, so each target uses the
	        // previous roll.
	        newpos = new Vector3(
	            UnityEngine.Random.Range(myStartPos.x - deltaCameraStare, myStartPos.x + deltaCameraStare),
	            UnityEngine.Random.Range(myStartPos.y, myStartPos.y + deltaCameraStare),
	            UnityEngine.Random.Range(myStartPos.z - 3f, myStartPos.z - 3f + deltaCameraStare)
	            );

	        positioning = true;
	        // The int overload excludes the maximum, so walkTime is 3 or 4.
	        walkTime = UnityEngine.Random.Range(3, 5);
	        deltaCameraStare = UnityEngine.Random.Range(deltaCameraStareMin, deltaCameraStareMax);
	    }

	    if (positioning)
	    {
	        // walkTime is SmoothDamp's smoothing time, roughly the time taken to reach the target.
	        transform.position =
	            Vector3.SmoothDamp(
	                transform.position,
	                newpos,
	                ref currentV,
	                walkTime);
	    }

	    if (Vector3.Distance(transform.position, newpos) < 0.1f)
	    {
            positioning = false;
	    }

	    // Without rotateme only the position drifts; the rotation is untouched.
	    if (!rotateme)
	    {
	        return;
	    }

	    if (statrot == String.Empty)
	    {
	        statrot = "START";
	        // The int overload excludes 15, so the target is a whole angle from -7 to 7 degrees,
	        // used as an absolute x angle.
	        wantRot = UnityEngine.Random.Range(0, 15) - 7;
	    }

	    if (statrot == "START")
	    {
	        curRot = Mathf.SmoothDamp(curRot, wantRot, ref v1, 1f);
	        if (Mathf.Abs(curRot - wantRot) < .1f)
	        {
	            statrot = "RETURN";
	        }
	    }

	    if (statrot == "RETURN")
	    {
	        // On return the target is the x angle saved at Start; reaching it clears statrot and
	        // starts a new swing.
	        wantRot = myRot;

	        curRot = Mathf.SmoothDamp(curRot, wantRot, ref v1, 1f);

	        if (Mathf.Abs(curRot - wantRot) < .1f)
	        {
	            statrot = String.Empty;
	            
	        }
	    }

        transform.eulerAngles = new Vector3(curRot, transform.eulerAngles.y, transform.eulerAngles.z);
	}
}
