/*
 * Flies this ship along the children of originWaypointTransform, shifted by deltaPos, over
 * sceneDurationInSec, then parks it at restPosition and starts again. The easing callbacks only
 * set a flag; FixedUpdate sees it and restarts the path, and OnDestroy removes the BATTLE_FLOW
 * easing group.
 */
using UnityEngine;

public class ColonialGunshipFlow : MonoBehaviour
{
    public int sceneDurationInSec;
    public Transform originWaypointTransform;
    public Vector3 deltaPos;
    public float startDelay;

    Transform[] myTrans;
    Vector3 restPosition = new Vector3(-10000, 0, 10000);

    bool again;
    // Use this for initialization
    void Start()
    {
        myTrans = new Transform[originWaypointTransform.GetChildCount()];
        for (int i = 0; i < originWaypointTransform.GetChildCount(); i++)
        {
            myTrans[i] = originWaypointTransform.GetChild(i);
            // Moves the waypoint objects themselves, once, at Start.
            myTrans[i].position += deltaPos;
        }
        GO();
    }

    void GO()
    {
        again = false;
        // startDelay applies to every lap, not only the first.
        Easing.easePath(transform, myTrans, sceneDurationInSec, "BATTLE_FLOW").alignPathWithSpeed(true).setDelay(startDelay).alignPathWithSpeed(true).
            setOnEasingComplete(delegate() {
                again = true;
                transform.position = restPosition;
            }).
            setOnEasingremoved(delegate(Easing es) {
                again = true;
                transform.position = restPosition;
            });
    }

    void FixedUpdate()
    {
        if (again)
        {
            GO();
        }
    }

    void OnDestroy()
    {
        EasingManager.removeEasingGroup("BATTLE_FLOW");
    }
}
