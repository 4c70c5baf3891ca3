/*
 * Pillar weapon that aims each fired bullet at the player, or at a closer friendly ship, and
 * flashes the muzzle on the ship.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_GreyPillar : WeaponView
    {
        public WeaponView_GreyPillar()
        {
        }


        public override void FireUpdate()
        {
            base.FireUpdate();

            if (!CheckFire()) return;
            foreach (BulletShooterView shooter in _bulletShooters)
            {
                Bullet wBullet = shooter.Fire(0);
                if (wBullet == null) continue;
                try
                {
                    // deltaVector points from the target toward this ship, so it is negated below
                    // to look at the target.
                    Vector3 firstTarget = (GetPlayerAndFriendAsTargetPosition() ?? WeaponTarget.NULL).deltaVector;
                    // A zero offset means no usable target, and the bullet is not positioned or
                    // rotated on this pass.
                    if (firstTarget.magnitude == 0) continue;
                    Quaternion targetRotation = Quaternion.LookRotation(firstTarget * -1);
                    wBullet.SetStartPosition(shooter.transform.position);
                    wBullet.SetStartRotation(targetRotation);
                    wBullet.MuzzleFlashOnShip();
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
    }
}
