using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Overseer Spore Bullet
    /// </summary>
    public class Bullet_OverseerSpore : Bullet
    {
        public Bullet_OverseerSpore() : base() { }

        public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
        }
        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("bullet_OverseerSpore");
        }
        /// <summary>
        ///Update this instance.
        /// </summary>
        public override void Update()
        {
            if (!_active) return;
            Move();
            base.Update();
        }
        /// <summary>
        ///Move Bullet
        /// </summary>
        protected virtual void Move()
        {
            // Speed grows linearly with life time; acceleration 2 after 3 seconds adds 6 units per
            // second.
            float speedByAcceleration = acceleration * _lifeTime;
            _bulletTransform.Translate(0f, 0f, (speed + speedByAcceleration) * Time.deltaTime);
        }

        /// <summary>
        /// Releaes bullet
        /// </summary>
        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet(this);
        }

        /// <summary>
        /// Create collider for this bullet
        /// </summary>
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
            base.Activate();
            updater.enabled = true;
            Show();
            // Collider and visibility switch together so pooled spores never collide.
            _bulletGO.collider.enabled = true;
            // Restarting life time also resets the acceleration bonus.
            _lifeTime = 0f;
            _mustDestroy = false;
        }

        /// <summary>
        /// Release and Disable Bullet
        /// </summary>
        public override void Release()
        {
            base.Release();
            updater.enabled = false;
            Hide();
            _bulletGO.collider.enabled = false;
        }

        /// <summary>
        /// Set Start Rotation Settings
        /// </summary>
        /// <param name="rotation">starting rotation</param>
        public override void SetStartRotation(Quaternion rotation)
        {
            // The start rotation sets the flight direction, since movement is along local z.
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
