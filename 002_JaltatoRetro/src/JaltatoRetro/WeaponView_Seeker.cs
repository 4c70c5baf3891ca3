/*
 * Seeker weapon that launches each fired bullet along its shooter's rotation without a muzzle
 * flash. Update fires it automatically only for enemy ships, and other owners fire only when
 * FireUpdate is called.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_Seeker : WeaponView
    {
        public WeaponView_Seeker()
        {
        }
        
        public override void Update()
        {
            // Only enemy-owned seekers attempt to fire from their own Update.
            if (myShip is EnemyViewShip)
            {
                FireUpdate();
            }
            base.Update();
        }

        public override void FireUpdate()
        {
            base.FireUpdate();

            if (!CheckFire()) return;


            bool firedSomething = false;
            foreach (BulletShooterView shooter in _bulletShooters)
            {
                Bullet wBullet = shooter.Fire(0);
                if (wBullet == null) continue;

                wBullet.SetStartPosition(shooter.transform.position);
                // The bullet inherits the shooter transform's world rotation.
                wBullet.SetStartRotation(shooter.transform.rotation);
                firedSomething = true;
            }
        }
    }
}
