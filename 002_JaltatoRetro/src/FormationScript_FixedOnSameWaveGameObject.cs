/*
 * Attaches ships to placeholders on a parent ship picked by name from the same wave's ship views
 * rather than from the whole scene, so identically named ships in other waves are ignored. Each
 * ship records its local rotation on entry to GetMyPosition and restores it after parenting. Start
 * calls GetMyPosition again for non-zero indexes once the fixed mover is added, and Update keeps
 * re-pinning position and rotation every frame.
 */
using UnityEngine;
using JaltatoRetro;

public class FormationScript_FixedOnSameWaveGameObject : FormationScript {
    protected Transform myPlaceHolder;
    protected bool IamThePlaceHolder = false;
    protected Quaternion _prefabOriginalRotation;

    public override Vector3 GetMyPosition() {
        // Captured before reparenting: assigning a parent keeps the world rotation, so the local
        // rotation would otherwise change.
        _prefabOriginalRotation = gameObject.transform.localRotation;
        string parentGameObject = GetTemplateParam("ParentGameObjectName","");
        if (parentGameObject != "") {
            GameObject testGameObject = GetParentShipOfWave(parentGameObject);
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
            gameObject.transform.localRotation = _prefabOriginalRotation;
            return Vector3.zero;
        } else {
            // Unlike the scene-wide variants, the anchor ship here also gets verticalOffset.
            return mover.GetStartOffset() + verticalOffset;
        }
    }

    public override void Start() {
        base.Start();
        if (index != 0) {
            movement = "Fixed";
            AddMover();
            GetMyPosition(); // put it in the correct place
        }
    }

    public override void Update() {
        base.Update();
        if (!IamThePlaceHolder && myPlaceHolder != null) {
            gameObject.transform.parent = myPlaceHolder;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = _prefabOriginalRotation;
        }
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

    /// <summary>
    /// Returns the first ship view whose game object has the given name; with no match it logs the
    /// formation and wave ID and returns null, leaving the ship unattached.
    /// </summary>
    public GameObject GetParentShipOfWave(string parentGameObjectName) {
        foreach(GenericViewShip view in wave.shipViews) {
            if (view.shipGameObject.name == parentGameObjectName) {
                return view.shipGameObject;
            }
        }
        Debug.Log("Error in formation " + name + " of " + wave.logic.waveDef.ID + ": NO PAREN'T FOUND IN WAVE");
        return null;
    }
}
