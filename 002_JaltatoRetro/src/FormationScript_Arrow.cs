/*
 * Lays ships out in an arrow, with slot 0 at the tip and each later pair mirrored in z one step
 * further along +x. SetUpFormation scales the table by the spacing parameters and draws a one-time
 * random jitter. GetMyPosition adds the mover's start offset and the vertical offset to place the
 * ship.
 */
using UnityEngine;

using JaltatoRetro;

public class FormationScript_Arrow : FormationScript{
	
	/// <summary>
	/// The table has 21 slots, so index must lie between 0 and 20.
	/// </summary>
	protected static Vector3[] targetlookup ={	new Vector3(0, 0, 0),
												new Vector3(1, 0, 1),
												new Vector3(1, 0, -1),
												new Vector3(2, 0, 2),
												new Vector3(2, 0, -2),
												new Vector3(3, 0, 3),
												new Vector3(3, 0, -3),
												new Vector3(4, 0, 4),
												new Vector3(4, 0, -4),
												new Vector3(5, 0, 5),
												new Vector3(5, 0, -5),
												new Vector3(6, 0, 6),
												new Vector3(6, 0, -6),
												new Vector3(7, 0, 7),
												new Vector3(7, 0, -7),
												new Vector3(8, 0, 8),
												new Vector3(8, 0, -8),
												new Vector3(9, 0, 9),
												new Vector3(9, 0, -9),
												new Vector3(10, 0, 10),
												new Vector3(10, 0, -10)
											};
	private float fdx;
	private float fdy;
	private float offsetx;
	private float offsety;
	private Vector3 randomDelta ;
	private Vector3 myFormationPosition;
	
	public override  void SetUpFormation(){
		base.SetUpFormation();
		fdx = float.Parse(GetTemplateParam("FormationDX", "6"));
		fdy = float.Parse(GetTemplateParam("FormationDY", "6"));
		offsetx = float.Parse(GetTemplateParam("FormationOffsetX", "0"));
		offsety = float.Parse(GetTemplateParam("FormationOffsetY", "0"));
		float dx2 = float.Parse(GetTemplateParam("FormationRandomDX", "0"));
		float dy2 = float.Parse(GetTemplateParam("FormationRandomDY", "0"));
		randomDelta =  new Vector3(UnityEngine.Random.Range(-dx2, dx2), 0, UnityEngine.Random.Range(-dy2, dy2));
		// Index 3 with the default spacing of 6 gives (12, 0, 12).
		myFormationPosition = new Vector3(targetlookup[index].x * fdx, 0, targetlookup[index].z * fdy) ;
	}
	
	public override Vector3 GetMyPosition(){
		Vector3 pos = GetPositionLookUp() + mover.GetStartOffset() + verticalOffset + randomDelta;
		
		return pos;
	}
	
	public override Vector3 GetPositionLookUp(){
		return myFormationPosition;
	}
	
}
