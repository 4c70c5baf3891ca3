/*
 * Lays ships out in an arrow whose arms trail toward -x, with a fixed spacing of 6 and 13 slots;
 * index 4 sits at (-12, 0, -12). Placement adds the mover's start offset and the vertical offset,
 * with no random jitter.
 */
using UnityEngine;

using JaltatoRetro;

public class FormationScript_ArrowOpen : FormationScript{
	
	protected static Vector3[] targetlookup ={	new Vector3(0, 0, 0),
												new Vector3(-1, 0, 1),
												new Vector3(-1, 0, -1),
												new Vector3(-2, 0, 2),
												new Vector3(-2, 0, -2),
												new Vector3(-3, 0, 3),
												new Vector3(-3, 0, -3),
												new Vector3(-4, 0, 4),
												new Vector3(-4, 0, -4),
												new Vector3(-5, 0, 5),
												new Vector3(-5, 0, -5),
												new Vector3(-6, 0, 6),
												new Vector3(-6, 0, -6)
											};
	
	public override Vector3 GetMyPosition(){
		Vector3 pos = targetlookup[index] * 6;
			pos += mover.GetStartOffset() + verticalOffset;
		return pos;
	}
	
	public override Vector3 GetPositionLookUp(){
		return targetlookup[index] * 6;
	}
	
}
