using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Generic Torpedo Bullet Class
    /// </summary>
    public class Bullet_Torpedo : Bullet
    {
        public Bullet_Torpedo() : base() { }

        public override void Initialize()
        {
            // The prefab must exist before base initialization sets up the collider.
            CreateGameObjects();
            base.Initialize();
        }

        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("Torpedo");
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
            // Speed grows with life time; acceleration 2 after 2 seconds adds 4 units per second.
            float speedByAcceleration = acceleration * _lifeTime;
            _bulletTransform.Translate(-1 * ((speed + speedByAcceleration) * Time.deltaTime), 0f, 0f);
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
            // Collider and visibility switch together so pooled torpedoes can't collide.
            _bulletGO.collider.enabled = true;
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
