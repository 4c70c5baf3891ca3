/*
 * Adds no movement beyond the base logic, and ignores external forces when attached to a
 * FormationScript_FixedOnGameObject.
 */
using UnityEngine;

using JaltatoRetro;

public class CPUMover_Fixed : CPUMover {
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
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
