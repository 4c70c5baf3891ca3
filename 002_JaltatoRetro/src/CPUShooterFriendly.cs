/*
 * Friendly CPU shooter whose position check always passes, so it fires whenever unpaused.
 */
using UnityEngine;


public class CPUShooterFriendly : CPUShooter {


    protected override bool Check(Vector2 pos2D2) {
        return true;
    }
}
