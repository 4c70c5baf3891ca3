/*
 * Bullet_Seeker built from the "DeathBloom" prefab that returns itself to BulletFactory; it
 * inherits the enemy-ship targeting and homing unchanged.
 */
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Seeker_Friendly class
    /// </summary>
    public class Bullet_SeekerFriendly : Bullet_Seeker
    {
        public Bullet_SeekerFriendly() : base() { }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("DeathBloom");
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
