/*
 * Torpedo variant built from the "scatter_bullet" prefab that returns itself to BulletFactory; all
 * movement comes from Bullet_Torpedo.
 */
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Scatter Bullet
    /// </summary>
    public class Bullet_Scatter : Bullet_Torpedo
    {
        public Bullet_Scatter() : base() { }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("scatter_bullet");
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet(this);
        }
    }
}
