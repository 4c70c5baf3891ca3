/*
 * Torpedo variant that builds its object from the "Torpedo2" prefab and hands itself back to
 * BulletFactory on release; it inherits movement, collider and activation from Bullet_Torpedo.
 */
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///PiercingBullet class
    /// </summary>
    public class Bullet_Piercing : Bullet_Torpedo
    {
        protected int _numberOfCollisionWithShip = 0;
        protected int _maxNumberOfCollisionWithShip = 2;

        public Bullet_Piercing() : base() { }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("Torpedo2");
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet(this);
        }


        public override Vector3 GetPosition()
        {
            return _bulletTransform.position;
        }
    }
}
