/*
 * Spaces ships along X at FormationDistance per index from FormationOffset, so index 3 with
 * defaults sits at x 27. Slot and jitter are fixed at setup; GetMyPosition adds the mover's start
 * offset and vertical offset.
 */
using UnityEngine;

public class FormationScript_HorizontalLine : FormationScript {
    
	private float distance;
	private float offset;
	private Vector3 randomDelta;

    private Vector3 myFormationPosition;
    
	public override void SetUpFormation() {
		base.SetUpFormation();
		distance = float.Parse(GetTemplateParam("FormationDistance", "9"));
		offset = float.Parse(GetTemplateParam("FormationOffset", "0"));
        
        myFormationPosition = new Vector3(offset + distance*index, 0, 0);
		
		float randomdx = float.Parse(GetTemplateParam("FormationRandomDX", "0"));
		float randomdy = float.Parse(GetTemplateParam("FormationRandomDY", "0"));
		// Jitter spans half the given width on each side, so RandomDX 4 yields -2 to 2; the DY
		// jitter is applied on Z.
		randomDelta = new Vector3(Random.Range(-randomdx/2f, randomdx/2f),0,Random.Range(-randomdy/2f,randomdy/2f));
	}
	
	public override Vector3 GetMyPosition() {
		Vector3 offset = GetPositionLookUp();
		offset += mover.GetStartOffset() + verticalOffset + randomDelta;
		return offset;
	}
	
	public override Vector3 GetPositionLookUp() {
		return myFormationPosition;
	}
}
