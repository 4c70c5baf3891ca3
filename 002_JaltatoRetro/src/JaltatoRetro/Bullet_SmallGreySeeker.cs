/*
 * Enemy seeker whose only change from Bullet_SeekerEnemy is the "SmallGreySeeker" prefab, so it
 * homes on the player's side.
 */
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Seeker_Enemy class
    /// </summary>
    public class Bullet_SmallGreySeeker : Bullet_SeekerEnemy
    {
        public Bullet_SmallGreySeeker() : base() { }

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
