/*
 * Homing projectile that flies on its start heading for a drive time, then turns toward a chosen
 * enemy ship every frame. InitializeOwner picks a target immediately, and Move retries whenever
 * the target reads as null. FindTarget scans every wave around the owner's ship, picking a random
 * in-range ship or else the nearest eligible one. During the drive time the bullet copies the
 * shooter's heading once per activation, turned 90° about y. Its forward speed grows with
 * acceleration times _lifeTime. SetStartPosition reloads the drive time and turn speed from
 * attributes for each shot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Seeker class
    /// </summary>
    public class Bullet_Seeker : Bullet
    {
        protected GameObject _target;
        /// <summary>
        /// True until the shooter's heading has been copied once; Activate sets it true again for
        /// the next shot.
        /// </summary>
        protected bool _defaultDirectionFlag = true;
        /// <summary>
        /// Search radius, measured from the owner's ship rather than from the bullet; ships inside
        /// it form the random pool.
        /// </summary>
        public float seekDistance = 160f;
        public float speedByAcceleration;
        /// <summary>
        /// Seconds left before homing begins; replaced per shot by the "DriveTime" attribute, which
        /// defaults to 1.
        /// </summary>
        private float driveTime = 1f;
        /// <summary>
        /// Replaced per shot by the "TurnSpeed" attribute, whose default is 3 rather than 15.
        /// </summary>
        private float turnSpeed = 15f;

        public Bullet_Seeker() : base() { }

        public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
        }
        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("Torpedo2");
        }
        public override void Update()
        {
            if (!_active) return;
            Move();
            base.Update();
        }
        protected virtual void Move()
        {
            if (_target == null)
            {
                FindTarget();
            }

            // Keeps counting below 0, so once homing starts it stays on.
            driveTime -= Time.deltaTime;

            // Homing waits for the drive time to end; if the target is lost after that, the bullet
            // simply flies straight.
            if (_target != null && driveTime <= 0f)
            {
                Quaternion look = Quaternion.LookRotation(_target.transform.position - _bulletTransform.position);
                // Each frame covers deltaTime*turnSpeed of the remaining turn; turnSpeed 3 at 0.02
                // s is 6%.
                _bulletTransform.rotation = Quaternion.Slerp(_bulletTransform.rotation, look, Time.deltaTime * turnSpeed);
            }
            else if (shooter.transform != null && _defaultDirectionFlag)
            {
                // If an object is alive default direction
                _bulletTransform.rotation = shooter.transform.rotation;
                _bulletTransform.Rotate(0f, 90f, 0f);
                // Clearing the flag means later frames keep the bullet's own rotation instead of
                // copying the shooter's again.
                _defaultDirectionFlag = false;
            }

            // Speed grows linearly with _lifeTime: speed 30, acceleration 10 and _lifeTime 0.5
            // give 35 units/s, or 0.7 units in a 0.02 s frame.
            speedByAcceleration = acceleration * _lifeTime;
            _bulletTransform.Translate(0f, 0f, (speed + speedByAcceleration) * Time.deltaTime);
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet(this);
        }

        protected override void CreateCollider()
        {
            if (_colliderScript == null)
            {
                _colliderScript = _bulletGO.AddComponent<ColliderScript>();
                _colliderScript.collidable = this;
            }
        }

        /// <summary>
        /// Activate bullet
        /// </summary>
        public override void Activate()
        {
            // Reset so the shooter's heading is applied again on this shot.
            _defaultDirectionFlag = true;
            base.Activate();
            updater.enabled = true;
            _bulletGO.active = true;
            BelnoTec.SetActiveRecursively(_bulletGO, true);
            _lifeTime = 0f;
            _mustDestroy = false;
        }

        protected override void InitializeOwner()
        {
            // Runs before base.InitializeOwner and needs owner.myShip to be set.
            FindTarget();
            base.InitializeOwner();
        }

        /// <summary>
        /// Find the target for our Bullet
        /// </summary>
        protected virtual void FindTarget()
        {
            List<GenericViewShip> containerTarget = new List<GenericViewShip>();

            // Without an owner ship there is no search origin, so _target keeps its previous
            // value.
            if (owner.myShip.shipGameObject == null)
            {
                return;
            }
            float minDisatnce = float.MaxValue;
            GenericViewShip nearesTarget = null;
            Vector3 shipPosition = owner.myShip.shipGameObject.transform.position;
            List<WaveLogic> waves = LevelLogic.current.waves;
            foreach (WaveLogic wave in waves)
            {
                foreach (GenericViewShip targetShip in wave.view.shipViews)
                {
                    // Ships whose object is gone are left out of both the pool and the nearest
                    // search.
                    if (targetShip.shipGameObject == null)
                        continue;

                    float distance = (shipPosition - targetShip.shipGameObject.transform.position).magnitude;

                    // In range, not ghosted, not ignored, not friendly and targetable: only such
                    // ships enter the random pool.
                    if (distance <= seekDistance && !targetShip.logic.ghostMode && !targetShip.logic.shipDef.ignore && !(targetShip is FriendlyViewShip) && targetShip.logic.shipDef.Targetable)
                    {
                        containerTarget.Add(targetShip);
                    }
                    // Applies the same filters without the range limit, to track the closest
                    // eligible ship anywhere.
                    if (distance < minDisatnce && !targetShip.logic.ghostMode && !(targetShip is FriendlyViewShip) && !targetShip.logic.shipDef.ignore && targetShip.logic.shipDef.Targetable)
                    {
                        nearesTarget = targetShip;
                        minDisatnce = distance;
                    }
                }
            }

            // The integer overload of Random.Range excludes its maximum, so the index runs from 0
            // to Count-1; three ships in range each get a one-in-three chance.
            if (containerTarget.Count > 0)
            {
                // Get random target from all Enemies of this Bullet
                int index = UnityEngine.Random.Range(0, containerTarget.Count);
                _target = containerTarget[index].shipGameObject;
                return;
            }
            // Reached only when nothing was in range; if no ship qualified at all, _target keeps
            // its old value.
            if (nearesTarget != null)
            {
                _target = nearesTarget.shipGameObject;
            }
        }

        /// <summary>
        /// Release and Disable Bullet
        /// </summary>
        public override void Release()
        {
            base.Release();
            updater.enabled = false;
            _bulletGO.active = false;
            BelnoTec.SetActiveRecursively(_bulletGO, false);
        }

        /// <summary>
        /// Set Start Rotation Settings
        /// </summary>
        /// <param name="rotation">starting rotation</param>
        public override void SetStartRotation(Quaternion rotation)
        {
            _bulletTransform.localRotation = rotation;
        }

        /// <summary>
        /// Set Start Position Settings
        /// </summary>
        /// <param name="position">starting position</param>
        public override void SetStartPosition(Vector3 position)
        {
            _bulletTransform.localPosition = position;

            // Read for every shot, so each firing can carry its own drive time and turn rate.
            driveTime = attributes.GetFloat("DriveTime", 1f);
            turnSpeed = attributes.GetFloat("TurnSpeed", 3f);
        }

        public override Vector3 GetPosition()
        {
            return _bulletTransform.position;
        }
    }
}
