/*
 * Enemy seeker that differs from Bullet_SeekerEnemy only in being built from the
 * "PirateHomingMissile" prefab; targeting and motion are inherited unchanged.
 */
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Seeker_Enemy class
    /// </summary>
    public class Bullet_SeekerEnemyWasp : Bullet_SeekerEnemy
    {
        public Bullet_SeekerEnemyWasp() : base() { }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("PirateHomingMissile");
        }
        /// <summary>
        /// Releaes bullet
        /// </summary>
        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet(this);
        }
    }
}
