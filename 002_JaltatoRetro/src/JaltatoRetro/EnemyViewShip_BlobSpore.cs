/*
 * Blob spore view with weapons turned off before logic setup. Once setup is done, it gives the
 * whole ship object a random whole-degree orientation, 0 to 359 on each axis.
 */
using UnityEngine;
using System;

namespace JaltatoRetro
{
	public class EnemyViewShip_BlobSpore : EnemyViewShip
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

            this.shipGameObject.transform.localRotation = Quaternion.Euler((float)UnityEngine.Random.Range(0, 360),
                             (float)UnityEngine.Random.Range(0, 360),
                             (float)UnityEngine.Random.Range(0, 360));
            

        }
	}
}
