/*
 * Platform asteroid view that turns weapons off before logic setup and otherwise relies on the
 * base enemy view's behaviour.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class EnemyViewShip_AsteroidPlatform : EnemyViewShip
	{
		protected Transform _coreGo;
		
		protected float rotSpeedX;
		protected float rotSpeedY;
		protected float rotSpeedZ;

		protected override void PreSetUpLogic()
		{
			base.PreSetUpLogic();
			
			// disable weapons
			_canUseWeapon = false;
		}

		protected override void SetUpLogic()
		{
			base.SetUpLogic();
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
		}
	}
}
