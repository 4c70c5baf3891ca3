/*
 * Seeker variant that hunts the player's side: its candidates are the player ship plus any
 * friendly or player ships in the waves within 90 units of the owner. It uses the "DeathBloom"
 * prefab and declares its own range, drive time and turn speed fields. It overrides FindTarget,
 * Move and the start setters, so these fields are the ones read. Move holds the start heading
 * until the drive time ends and then homes, skipping the base class's shooter-heading step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Seeker_Enemy class
    /// </summary>
    public class Bullet_SeekerEnemy : Bullet_Seeker
    {
        /// <summary>
        /// Hides Bullet_Seeker.seekDistance: this class's FindTarget reads 90, while code in
        /// Bullet_Seeker reads its own 160.
        /// </summary>
        public float seekDistance = 90f;
        /// <summary>
        /// Distinct from the base class's private fields of the same names; set per shot in
        /// SetStartPosition and read by this Move.
        /// </summary>
        private float driveTime = 1f;
        private float turnSpeed = 3f;

        public Bullet_SeekerEnemy() : base() { }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("DeathBloom");
        }
        /// <summary>
        /// Releaes bullet
        /// </summary>
        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet(this);
        }

        protected override void FindTarget()
        {
            List<GenericViewShip> containerTarget = new List<GenericViewShip>();
            // The player ship is placed in the pool before the search, so the pool is never empty
            // and the player is always a candidate.
            containerTarget.Add(PlayerViewShip.current);

            // This return comes before the try, so a missing owner ship leaves _target unchanged
            // and logs nothing.
            if (owner.myShip.shipGameObject == null)
            {
                return;
            }
            try
            {
                float minDisatnce = float.MaxValue;
                GenericViewShip nearesTarget = null;
                Vector3 shipPosition = owner.myShip.shipGameObject.transform.position;
                List<WaveLogic> waves = LevelLogic.current.waves;
                foreach (WaveLogic wave in waves)
                {
                    foreach (GenericViewShip targetShip in wave.view.shipViews)
                    {
                        if (targetShip.shipGameObject == null)
                            continue;

                        float distance = (shipPosition - targetShip.shipGameObject.transform.position).magnitude;

                        // Only friendly or player ships that are in range, not ghosted, not
                        // ignored and targetable join the player in the pool.
                        if (distance <= seekDistance && !targetShip.logic.ghostMode && !targetShip.logic.shipDef.ignore && (targetShip is FriendlyViewShip || targetShip is PlayerViewShip) && targetShip.logic.shipDef.Targetable)
                        {
                            containerTarget.Add(targetShip);
                        }
                        if (distance < minDisatnce && !targetShip.logic.ghostMode && (targetShip is FriendlyViewShip || targetShip is PlayerViewShip) && !targetShip.logic.shipDef.ignore && targetShip.logic.shipDef.Targetable)
                        {
                            nearesTarget = targetShip;
                            minDisatnce = distance;
                        }
                    }
                }

                if (containerTarget.Count > 0)
                {
                    // The player plus two in-range allies gives each of the three a one-in-three
                    // chance.
                    int index = UnityEngine.Random.Range(0, containerTarget.Count);
                    _target = containerTarget[index].shipGameObject;
                    return;
                }
                if (nearesTarget != null)
                {
                    _target = nearesTarget.shipGameObject;
                }
            }
            catch (Exception e)
            {
                // Any exception thrown during the search is logged and ends this bullet.
                Trace.Log("Error: Seeker " + e);
                this.DestroyBullet();
            }
        }
        protected override void Move()
        {
            if (_target == null)
            {
                FindTarget();
            }

            driveTime -= Time.deltaTime;

            // There is no else branch, so during the drive time the bullet keeps the rotation set
            // in SetStartRotation.
            if (_target != null && driveTime <= 0f)
            {
                Quaternion look = Quaternion.LookRotation(_target.transform.position - _bulletTransform.position);
                _bulletTransform.rotation = Quaternion.Slerp(_bulletTransform.rotation, look, Time.deltaTime * turnSpeed);
            }

            float speedByAcceleration = acceleration * _lifeTime;
            _bulletTransform.Translate(0f, 0f, (speed + speedByAcceleration) * Time.deltaTime);
        }

        /// <summary>
        /// Set Start Rotation Settings
        /// </summary>
        /// <param name="rotation">starting rotation</param>
        public override void SetStartRotation(Quaternion rotation)
        {
            // Sets the world rotation, where Bullet_Seeker sets the local one.
            _bulletTransform.rotation = rotation;
        }

        /// <summary>
        /// Set Start Position Settings
        /// </summary>
        /// <param name="position">starting position</param>
        public override void SetStartPosition(Vector3 position)
        {
            _bulletTransform.localPosition = position;
            driveTime = attributes.GetFloat("DriveTime", 1f);
            turnSpeed = attributes.GetFloat("TurnSpeed", 3f);
        }
    }
}
