/*
 * Torpedo variant built from the "bullet_bio_spike" prefab that starts from rest and speeds up
 * every frame along its local z axis until it reaches speed. Its Activate and Release set the
 * state directly and do not call the base versions.
 */
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///SpikeDeathBullet
    /// </summary>
    public class Bullet_SpikeDeath : Bullet_Torpedo
    {
        protected float _realSpeed;
        protected Transform _spike;

        public Bullet_SpikeDeath() : base() { }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("bullet_bio_spike");
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet(this);
        }

        protected override void Move()
        {
            if (_realSpeed < speed)
            {
                // The increase is applied per frame, not per second: from 0 it runs 1, 2.2, 3.64,
                // 5.37 and so on, and it can end above speed because the check comes before the
                // step.
                _realSpeed += 1f + (_realSpeed / 5f);
            }
            // Moves along local z, whereas Bullet_Torpedo.Move moves along -x.
            _bulletTransform.Translate(0, 0, _realSpeed * Time.deltaTime);
        }

        public override Vector3 GetPosition()
        {
            return _bulletTransform.position;
        }

        public override void Activate()
        {
            _active = true;
            updater.enabled = true;
            Show();
            _bulletGO.active = true;
            BelnoTec.SetActiveRecursively(_bulletGO, true);
            _lifeTime = 0f;
            _mustDestroy = false;
            // The speed ramp starts again from rest on every shot.
            _realSpeed = 0f;
        }

        /// <summary>
        /// Release and Disable Bullet
        /// </summary>
        public override void Release()
        {
            _active = false;
            updater.enabled = false;
            Hide();
            _bulletGO.active = false;
            BelnoTec.SetActiveRecursively(_bulletGO, false);
        }
    }
}
