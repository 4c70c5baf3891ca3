/*
 * First boss view whose death adds a white fade-out effect capped at 0.4 alpha, plus a strong
 * camera shake, before the base death handling runs.
 */
using UnityEngine;

namespace JaltatoRetro
{
    public class EnemyViewShip_Boss01Enemy : EnemyViewShip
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

        protected override void ShipDeath()
        {
		
            QuadFaderScript fader = QuadFaderScript.CreateFadeOut();
            fader.color = Color.white;
            fader.maxAlpha = 0.4f;
			
			// Adds 6 to the shared shake force, more than the 5 the turret views add on death.
			GameCameraView.shakeForce += 6;
			
            base.ShipDeath();
        }
    }
}
