/*
 * Spore weapon that fans its bullets out in 60° yaw steps across the shooters that actually fire
 * in a volley, with a muzzle flash for each.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_DeathSpikeSpore : WeaponView
    {
        public WeaponView_DeathSpikeSpore()
        {
        }
        public override void Update()
        {
            base.Update();
        }

        public override void FireUpdate()
        {
            base.FireUpdate();

            if (!CheckFire()) return;
            int i = -1;
            foreach (BulletShooterView shooter in _bulletShooters)
            {
                Bullet wBullet = shooter.Fire(0);
                if (wBullet == null) continue;
                wBullet.SetStartPosition(shooter.transform.position);
                // i starts at -1 and advances only after a bullet is fired. Three successful shots
                // therefore get yaws 30°, 90° and 150°, and a shooter returning null does not
                // advance the angle.
                var dir_rot = new Vector3(0, 90 + (i * 60), 0);
                
                wBullet.SetStartRotation(Quaternion.Euler(dir_rot));
                wBullet.MuzzleFlash();
                i++;
            }
        }
    }
}
