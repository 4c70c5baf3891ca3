/*
 * Torpedo variant built from the "side_bullet" prefab that returns itself to BulletFactory; its
 * motion comes from Bullet_Torpedo.
 */
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///SideBullet
    /// </summary>
    public class Bullet_SideCannonBall : Bullet_Torpedo
    {
        public Bullet_SideCannonBall() : base() { }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("side_bullet");
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet(this);
        }
    }
}
