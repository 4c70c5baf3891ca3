/*
 * Keeps the ship at a fixed x distance from the player, then runs the base logic.
 */
using UnityEngine;

using JaltatoRetro;
public class CPUMover_FixedPlayerRelative : CPUMover {
	
	/// <summary>
	/// Negative infinity means the gap is not measured yet. The first frame with a player records
	/// it without moving: player 10 and ship 25 give -15, so the ship stays 15 units to the
	/// player's +x side.
	/// </summary>
	private float xgap = float.NegativeInfinity;
	
	public override void Update () {
		
		if(myTransform == null){
			return;	
		}
		
		if(PlayerViewShip.current.shipGameObject == null){
			return;	
		}
		
		if(xgap == float.NegativeInfinity){
			xgap = PlayerViewShip.current.shipGameObject.transform.position.x - myTransform.position.x;
		}
		else{
			
			myTransform.position = new Vector3(PlayerViewShip.current.shipGameObject.transform.position.x-xgap, myTransform.position.y, myTransform.position.z);
			
			base.Update();
		}
	}
	
	public override Vector3 GetStartOffset () {
		return new Vector3(LevelView.current.RightEdgeX, 0, 0);
	}
	
	public override void ExtraForce(Vector3 extraForce){
		
		if(formation is FormationScript_FixedOnGameObject){
			return;	
		}
		
		base.ExtraForce(extraForce);
	}
}
