/*
 * Bullet_Seeker that uses the "SmallGreySeeker" prefab while keeping the base enemy-ship targeting
 * and homing.
 */
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Seeker class
    /// </summary>
    public class Bullet_SmartBall : Bullet_Seeker
    {
        public Bullet_SmartBall() : base() { }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("SmallGreySeeker");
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
