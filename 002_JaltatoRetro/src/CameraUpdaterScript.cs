/*
 * Unity component that runs its assigned GameCameraView's Update once per frame.
 */
using UnityEngine;
using JaltatoRetro;

public class CameraUpdaterScript : MonoBehaviour {

    public GameCameraView cameraView;
	
	void Start () {
	
	}
	
	void Update () {
        cameraView.Update();
	}
}
