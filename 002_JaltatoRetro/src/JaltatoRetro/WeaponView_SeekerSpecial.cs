/*
 * Special seeker that attempts to fire on every Update as well as through FireUpdate. It launches
 * bullets along each shooter's rotation and gives the player the Shield_WaspBomb shield whenever a
 * player-owned volley fires anything.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_SeekerSpecial : WeaponView
    {
        public WeaponView_SeekerSpecial()
        {
        }

        public override void Update()
        {
            // Firing is attempted every frame, before the base update.
            FireUpdate();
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
                wBullet.SetStartRotation(shooter.transform.rotation);
                firedSomething = true;
            }
            if (firedSomething && myShip is PlayerViewShip)
            {
                // The shield is added without a HasShields check, on every volley from a player
                // ship that fires at least one bullet.
                new ShieldLogic_Base("Shield_WaspBomb").AddToShip(PlayerViewShip.current.logic);
            }
        }
    }
}
