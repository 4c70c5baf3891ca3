/*
 * Uses the ship's current world position as both its placement and its formation offset.
 */
using UnityEngine;

using JaltatoRetro;

public class FormationScript_ActualPosition : FormationScript
{
	
	public override Vector3 GetMyPosition(){
		return shipView.myTransform.position;
	}
		
	public override Vector3 GetPositionLookUp(){
		return shipView.myTransform.position;
	}
		
}
