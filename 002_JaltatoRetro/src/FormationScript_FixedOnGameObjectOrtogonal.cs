/*
 * Attaches ships to placeholders by name the same way as the fixed-on-object formation, but
 * attached ships get an identity local rotation instead of 270 degrees about X. Update re-parents
 * only when the parent has changed and resets local position, so rotation is left free after the
 * first attach.
 */
using UnityEngine;

public class FormationScript_FixedOnGameObjectOrtogonal : FormationScript {
    protected Transform myPlaceHolder;
    /// <summary>
    /// True when ParentGameObjectName names this object; it then returns the mover's start offset
    /// and is never re-pinned in Update.
    /// </summary>
    protected bool IamThePlaceHolder = false;

    public override Vector3 GetMyPosition() {
        string parentGameObject = GetTemplateParam("ParentGameObjectName","");
        if (parentGameObject != "") {
            GameObject testGameObject = GameObject.Find(parentGameObject);
            if (testGameObject == gameObject) {
                IamThePlaceHolder = true;
            }

            if (testGameObject != null) {
                string placeHolderBaseName = GetTemplateParam("PlaceHolderName","");
                myPlaceHolder = Find(testGameObject.transform, placeHolderBaseName + index);
                if (myPlaceHolder != null) {
                    gameObject.transform.parent = myPlaceHolder;
                    gameObject.transform.localPosition = Vector3.zero;
                }
            }
        }
        if (!IamThePlaceHolder) {
            gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
            return Vector3.zero;
        } else {
            return mover.GetStartOffset();
        }
    }

    public override void Start() {
        base.Start();
        // Ships other than index 0 switch movement to "Fixed" before AddMover runs.
        if (index != 0) {
            movement = "Fixed";
            AddMover();
        }
    }

    public override void Update() {
        base.Update();
        if (!IamThePlaceHolder && myPlaceHolder != null) {
            // Reassigns the parent only when it differs from the placeholder.
            if (gameObject.transform.parent != myPlaceHolder) {
                gameObject.transform.parent = myPlaceHolder;
            }
            gameObject.transform.localPosition = Vector3.zero;
        }
    }
    
    /// <summary>
    /// Depth-first search, node before children, returning the first match or null.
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
