/*
 * Enemy seeker weapon that, when CheckFire passes, launches each fired bullet along its shooter's
 * rotation. It also shows a muzzle flash pointed the same way.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_SeekerEnemy : WeaponView
    {
        public WeaponView_SeekerEnemy()
        {
        }


        public override void FireUpdate()
        {
            base.FireUpdate();

            if (CheckFire())
            {
                foreach (BulletShooterView shooter in _bulletShooters)
                {
                    Bullet wBullet = shooter.Fire(0);
                    if (wBullet == null) continue;
                    wBullet.SetStartPosition(shooter.transform.position);
                    wBullet.SetStartRotation(shooter.transform.rotation);
                    wBullet.MuzzleFlash();
                    // Applied after MuzzleFlash, so this is the last rotation set on the muzzle.
                    wBullet.muzzle.transform.rotation = shooter.transform.rotation;
                    
                }
            }
        }
    }
}
