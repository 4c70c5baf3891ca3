/*
 * Places ships along a straight line: each index adds FormationDX on X and FormationDY on Z from
 * the offset point, so index 2 with defaults lands at (18, 0, 0). Slot and jitter are fixed once
 * at setup, and GetMyPosition adds the mover's start offset and vertical offset.
 */
using UnityEngine;

public class FormationScript_Line : FormationScript {
    
	private float fdx;
	private float fdy;
	private float offsetx;
	private float offsety;
	private Vector3 randomDelta;

    private Vector3 myFormationPosition;
    
	public override void SetUpFormation() {
		base.SetUpFormation();
		fdx = float.Parse(GetTemplateParam("FormationDX", "9"));
		fdy = float.Parse(GetTemplateParam("FormationDY", "0"));
		offsetx = float.Parse(GetTemplateParam("FormationOffsetX", "0"));
		offsety = float.Parse(GetTemplateParam("FormationOffsetY", "0"));
        
        myFormationPosition = new Vector3(offsetx + fdx*index, 0, offsety + fdy*index);
		
		float randomdx = float.Parse(GetTemplateParam("FormationRandomDX", "0"));
		float randomdy = float.Parse(GetTemplateParam("FormationRandomDY", "0"));
		// Full-width jitter: RandomDX 4 gives an X shift anywhere from -4 to 4.
		randomDelta = new Vector3(Random.Range(-randomdx,randomdx),0,Random.Range(-randomdy,randomdy));
	}
	
	public override Vector3 GetMyPosition() {
		Vector3 offset = GetPositionLookUp() + mover.GetStartOffset() + verticalOffset + randomDelta;
		return offset;
	}
	
	public override Vector3 GetPositionLookUp() {
		return myFormationPosition;
	}
}
