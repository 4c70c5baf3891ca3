/*
 * Destroys the ship's view as soon as the script starts.
 */
using UnityEngine;
using JaltatoRetro;

public class ShipDestroy : InOutScript {
	
	public override void Start()
	{
		base.Start ();
		shipView.Destroy();
	}
}
