/*
 * Enemy seeker that uses the "SeekerGreyPillar" prefab and otherwise targets and homes exactly as
 * Bullet_SeekerEnemy does.
 */
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Seeker_Enemy class
    /// </summary>
    public class Bullet_SeekerGreyPillar : Bullet_SeekerEnemy
    {
        public Bullet_SeekerGreyPillar() : base() { }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("SeekerGreyPillar");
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
