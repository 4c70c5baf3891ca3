/*
 * Places the ship on its circle formation's path each frame and skips the base Update, so no
 * pause, bounce, dodge or clamp applies.
 */
using UnityEngine;

using JaltatoRetro;

public class CPUMover_Circle : CPUMover {
	
	public override void Update () {
		if(formation is FormationScript_Circle){
			transform.position = formation.chunkOffset + ((FormationScript_Circle)formation).Rotate(formation.shipView.logic.speed/20);	
		}
	}
	
	public override Vector3 GetStartOffset () {
		return new Vector3(LevelView.current.RightEdgeX, 0, 0);
	}
}
