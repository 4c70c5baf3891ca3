/*
 * Torpedo bullet that speeds up from rest toward its configured speed while wobbling sideways.
 * Activate and Release switch its updater, visibility and game object on or off together, so a
 * pooled torpedo can be reused.
 */
using UnityEngine;
using JaltatoRetro;
using telvaTro.Processes;

namespace JaltatoRetro
{
    public class Bullet_Torpedo2 : Bullet_Torpedo
    {
        protected float _realSpeed;        
        public Bullet_Torpedo2()
        {
        }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("Torpedo2");
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet<Bullet_Torpedo2>(this);
        }

        protected override void Move()
        {
            // Each frame adds 1 plus a fifth of the current speed. From 0 this gives 1, then 2.2,
            // then 3.64. Growth stops once _realSpeed is at or above speed.
            if (_realSpeed < speed) _realSpeed += 1 + _realSpeed / 5;
            // Forward motion is along local -x and scaled by frame time. The sideways y offset is
            // a sine of time shifted by the current speed, and it is not scaled by deltaTime, so
            // each frame moves at most 0.1 units.
            _bulletTransform.Translate(-_realSpeed * Time.deltaTime, Mathf.Sin((Time.time + _realSpeed) * 30) / 10, 0);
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
            _lifeTime = 0;
            // Resetting the ramp makes a reused torpedo start again from rest.
            _realSpeed = 0;
            _mustDestroy = false;
        }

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
