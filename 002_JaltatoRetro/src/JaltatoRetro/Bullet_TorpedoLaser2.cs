/*
 * Laser torpedo that flies straight along its local -x axis while active. It creates its prefab
 * and a collision script once. Activate and Release toggle its updater, visibility and collider
 * together before the factory returns it to the pool.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class Bullet_TorpedoLaser2 : Bullet
    {
        public Bullet_TorpedoLaser2()
        {
        }

        public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
        }

        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("TorpedoLaser2");
        }

        public override void Update()
        {
            // An inactive bullet skips both its movement and the base update.
            if (!_active)
                return;
            Move();
            base.Update();
        }

        protected virtual void Move()
        {
            _bulletTransform.Translate(-speed * Time.deltaTime, 0, 0);
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet<Bullet_TorpedoLaser2>(this);
        }

        protected override void CreateCollider()
        {
            // The collision script is added only once and is pointed back at this bullet. Later
            // calls keep the existing one, so repeated setup does not stack components.
            if (_colliderScript == null)
            {
                _colliderScript = _bulletGO.AddComponent<ColliderScript>();
                _colliderScript.collidable = this;
            }
        }

        public override void Activate()
        {
            base.Activate();
            updater.enabled = true;
            Show();
            // The collider is switched with activation, so a released, hidden bullet in the pool
            // raises no collision events.
            _bulletGO.collider.enabled = true;
            _lifeTime = 0;
            _mustDestroy = false;            
        }

        public override void Release()
        {
            base.Release();
            updater.enabled = false;
            Hide();
            _bulletGO.collider.enabled = false;                        
        }

        public override void SetStartRotation(Quaternion rotation)
        {
            // Start rotation and position are set in local space, relative to the bullet
            // transform's parent.
            _bulletTransform.localRotation = rotation;
        }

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
