/*
 * Spawns an asteroid-model projectile that moves through its own local frame and, when its owner's
 * logic allows, turns toward the owner's ship for a limited time. Initialize builds the object
 * from the "Asteroid" prefab with a random size and orientation. Activate resets the per-shot
 * timers, and InitializeOwner copies the steering limits from owner.logic. Each Update that runs
 * moves the bullet, pins _lifeSpan to 30 and ends the bullet once _duration passes 10 seconds.
 * _lifeTime also acts as a motion factor: it is clamped to 4–10 and scales both the turn rate and
 * the forward step.
 */
using System;
using UnityEngine;

namespace JaltatoRetro
{
    public class Bullet_MuleMelee : Bullet
    {
        /// <summary>
        /// Seconds since Activate, advanced in Move; it limits how long steering lasts, and above
        /// 10 it ends the bullet.
        /// </summary>
        protected float _duration;
        protected Transform _child;
        protected GameObject _target;
        /// <summary>
        /// While true, Move never steers. It stays true until InitializeOwner copies
        /// owner.logic.isInfinite.
        /// </summary>
        protected bool _infinite = true;
        /// <summary>
        /// Steering happens only while _duration is below this value; InitializeOwner replaces it
        /// with owner.logic.duration.
        /// </summary>
        protected float _maxDuration = 1f;

        public Bullet_MuleMelee() : base() { }

        public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
            // Assigned after base.Initialize; Activate sets it back to 0 for each shot, and
            // UpdateLifeTime then keeps it within 4–10.
            _lifeTime = 10.2f;
        }

        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("Asteroid");
            _child = _bulletTransform.FindChild("Asteroid");
            // Adds one random amount in [-0.1, 0.5] to every axis, so the model keeps its
            // proportions; a scale of 1 becomes anything from 0.9 to 1.5.
            _child.localScale += Vector3.one * UnityEngine.Random.Range(-0.1f, 0.5f);
            // These are the integer overloads of Random.Range, so each angle is a whole number
            // from 0 to 359.
            _child.localRotation = Quaternion.Euler(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));
        }

        public override void Update()
        {
            // An active bullet forces its updater on; an inactive one still moves for as long as
            // its updater stays enabled.
            if (_active)
            {
                updater.enabled = true;
            }
            if (!_active && !updater.enabled) return;
            Move();
            _lifeSpan = 30f;
            base.Update();

            // Checked after base.Update, using the _duration that Move advanced this frame.
            if (_duration > 10f)
            {
                DestroyByDuration();
            }
        }

        protected override void DestroyByDuration()
        {
            _mustDestroy = true;
            this.DestroyBullet();
        }

        protected virtual void Move()
        {
            // Resolves the owner's ship again when the reference reads as null, for example after
            // the ship object is destroyed.
            if (_target == null)
            {
                FindTarget();
            }

            _duration += Time.deltaTime;

            // Steering needs a target, a non-infinite owner and time left; with _maxDuration 1,
            // the bullet turns only during its first second.
            if (_target != null && !_infinite && _duration < _maxDuration)
            {
                Vector3 targetPosition = _target.transform.position;
                // When the owner is the player's ship, the aim point moves 25 times the player's
                // speed vector ahead, with the 2D y mapped onto world z; a speed of (0.4, 0)
                // shifts the aim 10 units along x.
                if (owner.myShip.shipGameObject == PlayerViewShip.current.shipGameObject)
                {
                    Vector2 playerVelocity = PlayerViewShip.current.GetCurrentMover().SpeedVector;
                    targetPosition.x += playerVelocity.x * 25f;
                    targetPosition.z += playerVelocity.y * 25f;
                }

                Quaternion look = Quaternion.LookRotation(targetPosition - _bulletTransform.position);
                // The turn fraction per frame is deltaTime*(1+_lifeTime); at 0.02 s with _lifeTime
                // 4, that is 0.1 of the remaining angle.
                _bulletTransform.rotation = Quaternion.Slerp(_bulletTransform.rotation, look, Time.deltaTime * (1f + _lifeTime));
            }
            // Moves in local space: x and y each step by speed*dt, and z by
            // speed*dt*(_lifeTime+0.4); speed 10, dt 0.02 and _lifeTime 4 give (0.2, 0.2, 0.88).
            _bulletTransform.Translate(speed * Time.deltaTime * 1f, speed * Time.deltaTime * 1f, speed * Time.deltaTime * (_lifeTime + 0.4f));
        }

        protected override void UpdateLifeTime()
        {
            // Subtracts the frame time and then clamps to [4, 10]. From 0 after Activate it jumps
            // to 4; from 10.2 it becomes 10; afterwards it sinks to 4 and stays there.
            _lifeTime = Mathf.Clamp(_lifeTime -= Time.deltaTime, 4f, 10f);
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet(this);
        }

        /// <summary>
        /// Left empty, so no on-screen check runs for this bullet; its end comes from the _duration
        /// limit in Update.
        /// </summary>
        protected override void CheckInScreen()
        {
        }

        protected override void CreateCollider()
        {
            // The null guard makes repeated calls add the ColliderScript only once.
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
            base.Activate();
            updater.enabled = true;
            _child.renderer.enabled = true;
            _bulletGO.active = true;
            BelnoTec.SetActiveRecursively(_bulletGO, true);
            // Per-shot timers restart here, so a bullet activated again after Release begins
            // fresh.
            _lifeTime = 0f;
            _duration = 0f;
            _mustDestroy = false;
        }

        protected override void InitializeOwner()
        {
            // Both the target and the steering limits come from owner, so owner must be set before
            // this runs.
            FindTarget();
            _infinite = owner.logic.isInfinite;
            _maxDuration = owner.logic.duration;
            base.InitializeOwner();
        }

        protected void FindTarget()
        {
            // The target is always the owner's own ship; Move steers back toward it.
            _target = owner.myShip.shipGameObject;
        }

        /// <summary>
        /// Release and Disable Bullet
        /// </summary>
        public override void Release()
        {
            base.Release();
            updater.enabled = false;
            _child.renderer.enabled = false;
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
        }

        public override Vector3 GetPosition()
        {
            return _bulletTransform.position;
        }
    }
}
