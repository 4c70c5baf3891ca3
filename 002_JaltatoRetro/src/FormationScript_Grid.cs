/*
 * Arranges ships in columns of colSize slots, with the row inside a column stepping along Z by
 * FormationDY and the column stepping along X by FormationDX. Slot and random jitter are computed
 * once in SetUpFormation, and GetMyPosition adds the mover's start offset and vertical offset.
 */
using UnityEngine;

public class FormationScript_Grid : FormationScript {
    
	private float fdx;
	private float fdy;
	private float offsetx;
	private float offsety;
	private float colSize;
	private Vector3 randomDelta;

    private Vector3 myFormationPosition;
	
	public override void SetUpFormation() {
		base.SetUpFormation();
		fdx = float.Parse(GetTemplateParam("FormationDX", "9"));
		fdy = float.Parse(GetTemplateParam("FormationDY", "0"));
		colSize = float.Parse(GetTemplateParam("FormationColSize", "5"));
		offsetx = float.Parse(GetTemplateParam("FormationOffsetX", "0"));
		offsety = float.Parse(GetTemplateParam("FormationOffsetY", "0"));
		// Example: colSize 5 and index 7 give r 2 and c 1; with DX 9 and DY 4 the slot is x 9, z 8
		// - 10 = -2. A column size below 1 floors to 0 and these divisions throw.
		int r = index % Mathf.FloorToInt(colSize);
		int c = index / Mathf.FloorToInt(colSize);
        
        myFormationPosition = new Vector3(offsetx + fdx * c, 0, offsety + (fdy * r - colSize * fdy/2));
		
		float randomdx = float.Parse(GetTemplateParam("FormationRandomDX", "0"));
		float randomdy = float.Parse(GetTemplateParam("FormationRandomDY", "0"));
		randomDelta = new Vector3(Random.Range(-randomdx, randomdx),0,Random.Range(-randomdy,randomdy));
	}
	
	public override Vector3 GetMyPosition() {
		Vector3 offset = GetPositionLookUp() + mover.GetStartOffset() + verticalOffset + randomDelta;
		return offset;
	}
	
	public override Vector3 GetPositionLookUp() {
		return myFormationPosition;
	}
    
}
