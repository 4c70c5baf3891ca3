/*
 * Jelly spore view that turns weapons off and tumbles its inner spore at fixed rates while on
 * screen. After the base handling of any ship collision, it sets its own logic health to 0.
 */
using UnityEngine;

namespace JaltatoRetro
{
    public class EnemyViewShip_JellySpore : EnemyViewShip
    {
       	protected Transform _coreGo;

        public override void Initialize()
        {
            base.Initialize();
        }

		protected override void PreSetUpLogic()
		{
			base.PreSetUpLogic();
			
			// disable weapons
			_canUseWeapon = false;
		}
		
		protected override void SetUpLogic()
        {
            base.SetUpLogic();

            _coreGo = _shipGameObject.transform.FindChild("shipPartsContainer/hull/jellyspore");
        }

        public override void Update()
        {
            base.Update();
            if (this._coreGo == null)
            {
                return;
            }
            if (!this._isOnScreen)
            {
                return;
            }
            // 60, 90 and 130 degrees per second on X, Y and Z, scaled by deltaTime.
            this._coreGo.transform.Rotate(60 * Time.deltaTime, 90 * Time.deltaTime, 130 * Time.deltaTime);
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }

        protected override void hCollisionEnterWithShip (GenericViewShip otherCollidableShip)
        {
            base.hCollisionEnterWithShip (otherCollidableShip);
            // Health 0 is left for the logic side to act on; this view does not call its death
            // handling itself.
            this.logic.health = 0;
        }
    }

}
