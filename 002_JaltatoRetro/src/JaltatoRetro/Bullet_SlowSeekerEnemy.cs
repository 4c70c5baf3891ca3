using System;
using System.Linq;
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    /// This bullet perma-seeks the player. If it gets hit by any bullet, the hit bullet will be removed along with the seeker.
    /// </summary>
    public class Bullet_SlowSeekerEnemy : Bullet_Seeker
    {
        /// <summary>
        /// Hides the base fields; only this class's Move reads them.
        /// </summary>
        private float driveTime = 1f;
        private float turnSpeed = 3f;

        public Bullet_SlowSeekerEnemy() : base() { }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("bullet_green_hittable_ball");
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet(this);
        }

        /// <summary>
        /// Find the target for our Bullet
        /// </summary>
        protected override void FindTarget()
        {
            try
            {
                // Any failure reading the player's ship destroys the bullet.
                _target = PlayerViewShip.current.shipGameObject;
            }
            catch (Exception e)
            {
                Trace.Log("Error: Seeker Enemy " + e);
                this.DestroyBullet();
            }
        }

        /// <summary>
        /// Destroy this bullet if it is hit.
        /// </summary>
        /// <param name="otherCollidable"></param>
        public void OnCollisionEnter(ICollidable otherCollidable)
        {
            // Matched by type name, so any type whose name contains "bullet" in any case counts.
            if (otherCollidable.GetType().Name.ToLower().Contains("bullet"))
            {
                Bullet b = (Bullet)otherCollidable;
                // Bullets flagged to ignore shield collisions pass through without destroying
                // either.
                if (b.myDef.ignoreShieldCollision)
                {
                    return;
                }
                // Both bullets are destroyed by the hit.
                b.DestroyBullet();
                DestroyBullet();
            }
        }

        /// <summary>
        /// Activate bullet
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            // Collider is on only while the bullet is active.
            _bulletGO.collider.enabled = true;
        }

        /// <summary>
        /// Release and Disable Bullet
        /// </summary>
        public override void Release()
        {
            base.Release();
            _bulletGO.collider.enabled = false;
        }

        protected override void Move()
        {
            if (_target == null)
            {
                FindTarget();
            }

            driveTime -= Time.deltaTime;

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
