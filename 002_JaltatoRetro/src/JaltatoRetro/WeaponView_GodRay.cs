/*
 * Ray weapon that attempts to fire on every Update as well as through FireUpdate. Each bullet gets
 * one of two fixed pitched orientations chosen by the ship's horizontal direction, plus a muzzle
 * flash.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_GodRay : WeaponView
    {
        public WeaponView_GodRay()
        {
        }

        private static Quaternion DIRECTION_RIGHT = Quaternion.Euler(new Vector3(90, 180, 0));
        private static Quaternion DIRECTION_LEFT = Quaternion.Euler(new Vector3(270, 0, 0));

        public override void Update()
        {
            // Firing is attempted every frame, in addition to any external FireUpdate call.
            FireUpdate();
            base.Update();
        }

        public override void FireUpdate()
        {

            base.FireUpdate();

            if (!CheckFire()) return;
            foreach (BulletShooterView shooter in _bulletShooters)
            {
                Bullet wBullet = shooter.Fire(0);
                if (wBullet == null) continue;
                wBullet.SetStartPosition(shooter.transform.position);
                // A positive horizontalDirection selects DIRECTION_RIGHT. Otherwise DIRECTION_LEFT
                // is used.
                wBullet.SetStartRotation((_genericShip.horizontalDirection > 0) ? DIRECTION_RIGHT : DIRECTION_LEFT);
                wBullet.MuzzleFlash();
                
            }
        }
    }
}
