/*
 * Torpedo pair weapon that launches each fired bullet from its shooter with one of two fixed
 * pitched orientations, chosen by which way the ship faces, plus a muzzle flash.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_DoubleTorpedo : WeaponView
    {
        public WeaponView_DoubleTorpedo()
        {
        }

        /// <summary>
        /// The two orientations pitch the bullet 90° or 270°, the first also yawed 180°.
        /// </summary>
        private static Quaternion DIRECTION_RIGHT = Quaternion.Euler(new Vector3(90, 180, 0));
        private static Quaternion DIRECTION_LEFT = Quaternion.Euler(new Vector3(270, 0, 0));

        public override void FireUpdate()
        {
            base.FireUpdate();

            if ( !CheckFire()) return;
            foreach (BulletShooterView shooter in _bulletShooters)
            {
                Bullet wBullet = shooter.Fire(0);
                if (wBullet == null) continue;
                wBullet.SetStartPosition(shooter.transform.position);
                // A positive horizontalDirection selects DIRECTION_RIGHT. Zero or a negative value
                // selects DIRECTION_LEFT.
                wBullet.SetStartRotation((_genericShip.horizontalDirection > 0) ? DIRECTION_RIGHT : DIRECTION_LEFT);
                wBullet.MuzzleFlash();
            }
        }
    }
}
