/*
 * Holds one seeker waypoint: a displacement in the x-z plane, a stop time and a name. Two
 * factories build it with random jitter.
 */
using UnityEngine;
using System;
using JaltatoRetro;
public class SeekerKeyFrame {
	public Vector3 displacement;
	public float stopTime;
	public string keyFrameName;
	public bool alignWithSpeed = false;
	public bool unaligned = false;
	public static SeekerKeyFrame fromCircle(float direction, float radius, float spread, float stop, string name)
	{
		// Rotates (radius, 0, 0) about y by direction degrees plus a random angle within ±spread.
		return new SeekerKeyFrame() {
			displacement = Quaternion.Euler(0, (float) direction + UnityEngine.Random.Range(-spread, spread),0) * new Vector3(radius, 0, 0),
			stopTime = stop,
			keyFrameName = name
		};
	}

	public static SeekerKeyFrame fromSquare(float dx, float dy, float spread, float stop, string name)
	{
		// dx goes to x and dy to z, each jittered independently within ±spread.
		return new SeekerKeyFrame() 
		{
			displacement = new Vector3(dx + UnityEngine.Random.Range(-spread, spread),0,dy + UnityEngine.Random.Range(-spread, spread)),
			stopTime = stop,
			keyFrameName = name
		};
	}
}
