/*
 * Moves the ship straight down at 10 world units per second while active.
 */
using UnityEngine;

using JaltatoRetro;

public class ShipFallDownScript : InOutScript 
{
		
	public override void Start(){
		base.Start ();
	}
	
	public override void Update(){
		Vector3 pos = gameObject.transform.position;
		pos.y -= Time.deltaTime*10;
		gameObject.transform.position = pos;
	}
	
}
