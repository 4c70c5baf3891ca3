/*
 * Stacks ships along Z in a fixed order that alternates sides of the centre, 6 units apart, then
 * adds the mover's start offset and the VerticalPosition parameter on Z.
 */
using UnityEngine;

public class FormationScript_VerticalLine : FormationScript {
    protected static Vector3[] targetlookup = new Vector3[] {
			new Vector3(0,0,0),
			new Vector3(0,0,+1),
			new Vector3(0,0,-1),
			new Vector3(0,0,+2),
			new Vector3(0,0,-2),
			new Vector3(0,0,+3),
			new Vector3(0,0,-3),
			new Vector3(0,0,+4),
			new Vector3(0,0,-4),
			new Vector3(0,0,+5),
					
			new Vector3(0,0,-5),
			new Vector3(0,0,+6),
			new Vector3(0,0,-6)
		};
	
	public override Vector3 GetMyPosition() {
		Vector3 verticalPosition = new Vector3(0,0,float.Parse(GetTemplateParam("VerticalPosition","0")));
		
		// Index 3 maps to (0,0,2), scaled to z 12; index 4 to z -12. The table has 13 entries, so
		// index 13 or above throws.
		Vector3 targetIndex = targetlookup[index] * 6;
		targetIndex += mover.GetStartOffset() + verticalPosition;
		return targetIndex;
	}

    public override Vector3 GetPositionLookUp() {
        return targetlookup[index] * 6;
    }	
}
