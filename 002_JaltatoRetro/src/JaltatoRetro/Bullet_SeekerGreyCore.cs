/*
 * Enemy seeker built from the "SeekerGreyCore" prefab; it keeps Bullet_SeekerEnemy's player-side
 * targeting, drive time and homing without change.
 */
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Seeker_Enemy class
    /// </summary>
    public class Bullet_SeekerGreyCore : Bullet_SeekerEnemy
    {
        public Bullet_SeekerGreyCore() : base() { }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("SeekerGreyCore");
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
