/*
 * Dart weapon that attempts to fire on every Update as well as through FireUpdate. Each bullet is
 * sent along one of two fixed yaws chosen from the ship's horizontal direction.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_DartSpecial : WeaponView
    {
        public WeaponView_DartSpecial()
        {
        }
        /// <summary>
        /// The two facings differ only by a 180° yaw.
        /// </summary>
        private static Quaternion DIRECTION_RIGHT = Quaternion.Euler(new Vector3(0, 180, 0));
        private static Quaternion DIRECTION_LEFT = Quaternion.Euler(new Vector3(0, 0, 0));

        public override void Update()
        {
            // Firing is attempted every frame, before the base update runs.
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
                // A positive horizontalDirection picks the 0° yaw. Zero or a negative value picks
                // 180°.
                wBullet.SetStartRotation((_genericShip.horizontalDirection > 0) ? DIRECTION_LEFT : DIRECTION_RIGHT);
                wBullet.MuzzleFlash();
            }
        }
    }
}
