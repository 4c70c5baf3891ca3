/*
 * Dart enemy view whose overrides only pass through to the base, so it behaves like the base enemy
 * view while giving the factory's name mapping a view type for dart logic ships.
 */
using UnityEngine;

namespace JaltatoRetro
{
    public class EnemyViewShip_DartEnemy : EnemyViewShip
    {
        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();
        }

        public override void Update()
        {
            base.Update();
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }
    }


}
