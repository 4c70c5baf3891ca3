/*
 * Holds a serializable position-and-rotation pair; the component also runs in edit mode.
 */
using UnityEngine;


[ExecuteInEditMode]
public class EasingCameraHelper : MonoBehaviour {

	// Use this for initialization
	void Fixedpdate () {
	
	}

    [System.Serializable]
	public class myCoords{
		public Vector3 position;
		public Vector3 rotation;
	}
}
