/*
 * Seeker built from the "Torpedo2" prefab that, on top of the base activation and release, also
 * switches its root renderer and an optional TrailRenderer, so the trail shows and hides with the
 * bullet.
 */
using UnityEngine;

namespace JaltatoRetro
{
    public class Bullet_Seeker_A : Bullet_Seeker
    {
        public Bullet_Seeker_A() { }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("Torpedo2");
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet(this);
        }

        public override void Activate()
        {
            base.Activate();
            updater.enabled = true;
            _bulletGO.renderer.enabled = true;
            // The trail is optional: prefabs without a TrailRenderer return null here and skip the
            // toggle.
            TrailRenderer _bulletTrail = _bulletGO.GetComponent<TrailRenderer>();

            if (_bulletTrail != null)
                _bulletTrail.enabled = true;

            _bulletGO.active = true;
            BelnoTec.SetActiveRecursively(_bulletGO, true);
            _lifeTime = 0f;
            _mustDestroy = false;
        }

        /// <summary>
        /// Release and Disable Bullet
        /// </summary>
        public override void Release()
        {
            // Bullet_Seeker.Release already disables the updater and the object; this override
            // also turns off the renderer and trail.
            base.Release();
            updater.enabled = false;
            _bulletGO.renderer.enabled = false;
            TrailRenderer _bulletTrail = _bulletGO.GetComponent<TrailRenderer>();

            if (_bulletTrail != null)
                _bulletTrail.enabled = false;

            _bulletGO.active = false;
            BelnoTec.SetActiveRecursively(_bulletGO, false);
        }
    }
}
