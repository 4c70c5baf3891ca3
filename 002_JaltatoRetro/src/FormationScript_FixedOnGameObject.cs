/*
 * Pins ships to placeholders named PlaceHolderName plus their index under the object named
 * ParentGameObjectName. A ship that is itself that parent keeps the mover's start offset; the
 * others are parented with zero local position and a 270-degree X rotation. Update reapplies that
 * every frame once GetMyPosition has found the placeholder.
 */
using UnityEngine;

public class FormationScript_FixedOnGameObject : FormationScript {
    protected Transform myPlaceHolder;
    /// <summary>
    /// Set when the scene lookup returns this very object, so it acts as the anchor rather than
    /// trying to attach to itself.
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
            gameObject.transform.localRotation = Quaternion.Euler(270,0,0);
            return Vector3.zero;
        } else {
            return mover.GetStartOffset();
        }
    }

    public override void Start() {
        base.Start();
        // Only index 0 keeps its configured movement; the rest switch to "Fixed" before the mover
        // is added.
        if (index != 0) {
            movement = "Fixed";
            AddMover();
        }
    }

    public override void Update() {
        base.Update();
        // Does nothing until GetMyPosition has found a placeholder; afterwards it restores parent,
        // position and rotation every frame.
        if (!IamThePlaceHolder && myPlaceHolder != null) {
            gameObject.transform.parent = myPlaceHolder;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.Euler(270,0,0);
        }
    }
    
    /// <summary>
    /// Depth-first search, node before children, first match wins; null when absent.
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
