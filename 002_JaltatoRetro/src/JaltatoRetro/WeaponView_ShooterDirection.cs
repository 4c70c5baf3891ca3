/*
 * Fires spreads from groups of shooters that share a transform name. Initialize counts the
 * shooters in each group and records each group's base direction with the parent rotation
 * neutralised. Each FireUpdate gives the n-th shooter of a group a yaw offset in steps of
 * ScatterDegrees, alternating 0, +1, -1, +2 and so on, and shifts it by half a step for even-sized
 * groups. That offset is combined with the ship's yaw, its facing and optional random error, and
 * only the first shooter of each group in a volley shows a muzzle flash.
 */
using UnityEngine;
using System.Collections.Generic;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_ShooterDirection : WeaponView
    {
        /// <summary>
        /// Number of shooters per transform name, counted once in Initialize.
        /// </summary>
        protected Dictionary<string, int> _bulletShooterMaxTimes = new Dictionary<string, int>();
        /// <summary>
        /// Base local rotation per transform name, recorded from the first shooter with that name.
        /// </summary>
        protected Dictionary<string, Quaternion> _bulletShooterOriginalDirection = new Dictionary<string, Quaternion>();

        /// <summary>
        /// Per-volley position within each name group, rebuilt at the start of each FireUpdate.
        /// </summary>
        protected Dictionary<string, int> _bulletShooterNTimes = new Dictionary<string, int>();

        /// <summary>
        /// Maximum random yaw error in degrees, read from the DirectionError attribute. Zero
        /// disables it.
        /// </summary>
        protected float _directionError = 0f;
        protected float _frequencyError = 0f;
        protected float _scatter = FIREANGLE;
        
        public WeaponView_ShooterDirection()
        {
        }

        private static Quaternion DIRECTION_RIGHT = Quaternion.Euler(new Vector3(90, 180, 0));
        private static Quaternion DIRECTION_LEFT = Quaternion.Euler(new Vector3(270, 0, 0));
        private static int FIREANGLE = 10;

        public override void Initialize()
        {
            base.Initialize();
            _directionError = logic.attributes.GetFloat("DirectionError", 0f);
            _scatter = logic.attributes.GetFloat("ScatterDegrees", FIREANGLE);
            foreach (BulletShooterView shooter in _bulletShooters)
            {
                // The parent is zeroed while recording, so the stored direction excludes the
                // ship's current orientation. It is restored at the end of each iteration.
                Quaternion shooterRot = shooter.transform.parent.rotation;
                shooter.transform.parent.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                string shooterName = shooter.transform.name;
                if (!_bulletShooterMaxTimes.ContainsKey(shooterName))
                {
                    _bulletShooterMaxTimes[shooterName] = 1;
                    // Records the local rotation after turning 180° about local y and 90° about
                    // world x, then applies the opposite turns.
                    shooter.transform.Rotate(0, 180, 0);
                    shooter.transform.Rotate((Vector3.right * 90), Space.World);
                    _bulletShooterOriginalDirection[shooterName] = shooter.transform.localRotation;
                    shooter.transform.Rotate(0, -180, 0);
                    shooter.transform.Rotate((Vector3.right * -90), Space.World);
                }
                else
                {
                    // Later shooters with the same name only raise the group count.
                    _bulletShooterMaxTimes[shooterName]++;
                }
                shooter.transform.parent.rotation = shooterRot;
            }
        }

        public override void FireUpdate()
        {
            base.FireUpdate();

            if (!CheckFire()) return;

            _bulletShooterNTimes = new Dictionary<string, int>();
            bool alreadyPlayed = false;
            for (int i = 0; i < _bulletShooters.Count; i++)
            {
                BulletShooterView shooter = _bulletShooters[i];
                string shooterName = shooter.transform.name;
                alreadyPlayed = false;
                if (!_bulletShooterNTimes.ContainsKey(shooterName))
                {
                    _bulletShooterNTimes[shooterName] = 0;

                    // True only for the first shooter of its name in this volley.
                    alreadyPlayed = true;
                }
                else
                {
                    _bulletShooterNTimes[shooterName]++;
                }
                float index = 0 + _bulletShooterNTimes[shooterName];
                float maxIndex = _bulletShooterMaxTimes[shooterName];
                // The group counter 0, 1, 2, 3, 4 maps to offsets 0, 1, -1, 2, -2.
                if (index % 2 != 0)
                {
                    index = ((index + 1) / 2);
                }
                else
                {
                    index = -(index / 2);
                }
                // Odd-sized groups add 0 and even-sized ones add -0.5. A group of 4 therefore gets
                // -0.5, 0.5, -1.5 and 1.5 steps, centred on the base direction.
                index += ((maxIndex % 2) - 1) / 2;

                // Only the ship's yaw is kept, then the facing rotation is applied according to
                // horizontalDirection.
                var originalRot = Quaternion.Euler(0f, myShip.shipGameObject.transform.rotation.eulerAngles.y, 0f) * ((_genericShip.horizontalDirection > 0) ? DIRECTION_RIGHT : DIRECTION_LEFT);
                // The group's base direction is applied before the ship rotation, and the result
                // is taken as Euler angles.
                Vector3 dir_rot = (_bulletShooterOriginalDirection[shooterName] * originalRot).eulerAngles;
                dir_rot += new Vector3(0, 0 + (index * _scatter), 0);
                
                if (_directionError != 0)
                {
                    // Uniform jitter within plus or minus _directionError degrees.
                    dir_rot.y += Random.Range(-_directionError, _directionError);
                }

                // Set just before Fire. It is false for the first shooter of a group and true for
                // the others.
                alreadyPlayedSound = !alreadyPlayed;
                Bullet wBullet = shooter.Fire(i);
                if (wBullet == null) continue;
                wBullet.SetStartPosition(shooter.transform.position);
                wBullet.SetStartRotation((Quaternion.Euler(dir_rot)));                
                if (alreadyPlayed)
                {
                    wBullet.MuzzleFlash();
                    // The muzzle is turned 180° in yaw from the shooter's rotation.
                    wBullet.muzzle.transform.rotation = shooter.transform.rotation * Quaternion.Euler(0, 180, 0);
                }
            }
        }


    }
}
