/*
 * Returns the origin for every ship; Update only runs the base update.
 */
using UnityEngine;

public class FormationScript_SemiCircle : FormationScript {
	public override Vector3 GetMyPosition() {
		return Vector3.zero;
	}

    public override void Update() {
        base.Update();
    }	
}
