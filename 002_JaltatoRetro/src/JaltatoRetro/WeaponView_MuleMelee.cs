/*
 * Melee weapon that fires once on Initialize and then on every Update. Bullets are spread in 60°
 * yaw steps, and a player ship without shields gets the Shield_MuleBomb shield whenever at least
 * one bullet fires.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_MuleMelee : WeaponView
    {
        public WeaponView_MuleMelee()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            // Attempts a strike at once after setup, before the first Update.
            FireUpdate();
        }

        public override void Update()
        {
            FireUpdate();
            base.Update();
        }

        public override void FireUpdate()
        {
            base.FireUpdate();

            if (!CheckFire()) return;
            int i = -1;
            bool firedSomething = false;
            for (int bi = 0; bi < _bulletShooters.Count;bi++ )
            {
                BulletShooterView shooter = _bulletShooters[bi];                
                // The running fan index is passed to Fire, starting at -1.
                Bullet wBullet = shooter.Fire(i);
                if (wBullet == null) continue;
                wBullet.SetStartPosition(shooter.transform.position);
                // Three successful bullets get yaws -60°, 0° and 60°. Shooters that return null do
                // not advance i.
                wBullet.SetStartRotation(Quaternion.Euler(new Vector3(0, i * 60, 0)));
                wBullet.MuzzleFlash();
                i++;
                firedSomething = true;
            }
            if (firedSomething && myShip is PlayerViewShip)
            {
                // The shield goes to PlayerViewShip.current, and only when myShip has no shields.
                if(!myShip.HasShields())
                new ShieldLogic_Base("Shield_MuleBomb").AddToShip(PlayerViewShip.current.logic);
            }
        }
    }
}
