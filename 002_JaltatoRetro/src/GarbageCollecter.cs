using UnityEngine;
using System;

public class GarbageCollecter : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Runs a full garbage collection once every 30 frames. At 60 fps that is twice a second.
		if (Time.frameCount % 30 == 0)// 30 is the number of frames between collection. If it still gets slow occasionally, lower the number. If it doesn't happen as often, raise the number.
		{	
		
			System.GC.Collect();
		}
	}
}
