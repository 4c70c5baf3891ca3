/*
 * Aims each ship at the world position of the "TurretPH" placeholder matching its index on the
 * named capital ship, raised 100 units along Y.
 */
using UnityEngine;

public class FormationScript_MoveToCapitalShip : FormationScript {
    /// <summary>
    /// Static, so shared by every instance: it holds the last found position for indexes 0 to 9, a
    /// failed lookup returns an earlier stored value or the zero vector, and index 10 or above
    /// throws.
    /// </summary>
    protected static Vector3[] targetlookup = new Vector3[10];
	
    public override Vector3 GetMyPosition() {
		string parentGameObject = GetTemplateParam("CapitalGameObjectName","");
		if (parentGameObject != "") {
			GameObject testGameObject = GameObject.Find(parentGameObject);
			if (testGameObject != null) {
				Transform placeholder = Find(testGameObject.transform, "TurretPH" + index);
				if (placeholder != null) {
                    targetlookup[index] = placeholder.transform.position;
				}
			}
		}
        return targetlookup[index] + Vector3.up*100;
    }
	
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
