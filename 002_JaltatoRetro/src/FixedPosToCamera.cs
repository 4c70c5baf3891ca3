/*
 * Keeps this object at a fixed offset from the main camera, using its own world position at Start
 * as that offset. Update first waits until a main camera and its transform are found. After that
 * it repositions the object whenever the camera position differs from the stored one.
 */
using UnityEngine;

public class FixedPosToCamera : MonoBehaviour
{

    Camera myCam;
    Transform camTrans;
    private Vector3 myOffset;
    private Vector3 oldCamPos;

    void Start()
    {
        this.myCam  = Camera.main;
        if( this.myCam != null )
        {
            this.camTrans = this.myCam.transform;
        }
        this.myOffset = this.transform.position;
    }

    void Update()
    {

        if( myCam == null )
        {
            this.myCam = Camera.main;
            return;
        }

        if(this.camTrans == null)
        {
            this.camTrans = this.myCam.transform;
            return;
        }


        if( this.camTrans.position != this.oldCamPos )
        {
            this.transform.position = this.camTrans.position + this.myOffset;
            this.oldCamPos = this.transform.position;
        }
    }
}
