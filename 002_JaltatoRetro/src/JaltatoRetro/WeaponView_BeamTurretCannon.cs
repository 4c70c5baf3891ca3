/*
 * Turret weapon that asks each shooter to fire whenever FireUpdate passes CheckFire. Each returned
 * bullet starts at the shooter's world position, follows the shooter's own rotation and shows a
 * muzzle flash.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_BeamTurretCannon : WeaponView
    {
        public WeaponView_BeamTurretCannon()
        {
        }

        public override void Update()
        {
            base.Update();
        }

        public override void FireUpdate()
        {
            // The base call runs first and, for enemy owners, may run the shooter updates before
            // this volley.
            base.FireUpdate();

            if (!CheckFire()) return;
            int i = -1;         
            foreach (BulletShooterView shooter in _bulletShooters)
            {
                Bullet wBullet = shooter.Fire(0);
                // A null bullet means this shooter produced nothing on this call.
                if (wBullet == null) continue;

                wBullet.SetStartPosition(shooter.transform.position);
                Quaternion dir_rot = shooter.transform.rotation;
                wBullet.SetStartRotation(dir_rot);
                wBullet.MuzzleFlash();
                
      
                i++;
            }
        }
    }
}
