/*
 * Attaches each ship to the placeholder named "TurretPH" plus its index, searched anywhere under
 * the named capital ship, so index 2 looks for "TurretPH2". Index 0 gets the mover's start offset;
 * every other index gets a zero vector, whether or not a placeholder was found.
 */
using UnityEngine;

public class FormationScript_FixedOnCapitalShip : FormationScript {
	public override Vector3 GetMyPosition() {
		string parentGameObject = GetTemplateParam("CapitalGameObjectName","");
		if (parentGameObject != "") {
			GameObject testGameObject = GameObject.Find(parentGameObject);
			if (testGameObject != null) {
				Transform placeholder = Find(testGameObject.transform, "TurretPH" + index);
				if (placeholder != null) {
					gameObject.transform.parent = placeholder;
				}
			}
		}
		if (index != 0) {
			return Vector3.zero;
		} else {
			return mover.GetStartOffset();
		}
	}
	
    /// <summary>
    /// Depth-first search that checks the node itself before its children and returns the first
    /// match, or null when nothing matches.
    /// </summary>
    protected Transform Find(Transform parent, string name)
    {
        if (parent.gameObject.name == name)
            return parent;
        for (int i = 0; i < parent.GetChildCount(); i++)
        {
            Transform t = Find(parent.GetChild(i), name);
            if (t != null)
                return t;
        }
        return null;
    }
}
