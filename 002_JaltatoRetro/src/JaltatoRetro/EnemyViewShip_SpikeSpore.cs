/*
 * Spike spore view that gives its core a random starting orientation at setup, then tumbles it at
 * fixed rates each frame while on screen.
 */
using UnityEngine;
using System;

namespace JaltatoRetro
{
	public class EnemyViewShip_SpikeSpore : EnemyViewShip
	{
		protected Transform _coreGo;
		
		public override void Initialize()
		{ 
			base.Initialize();
		}
		
		protected override void SetUpLogic()
		{
			base.SetUpLogic();

			_coreGo = _shipGameObject.transform.FindChild("shipPartsContainer/hull/core");
			// Setup needs the core path to exist, because the rotation is set here without a null
			// check.
			_coreGo.transform.localRotation = Quaternion.Euler(	(float)UnityEngine.Random.Range(0, 360),
			                                                       (float)UnityEngine.Random.Range(0, 360),
			                                                       (float)UnityEngine.Random.Range(0, 360));
		}
		
		public override void Update()
		{
			base.Update();
			
			if (this._coreGo == null)
			{
				return;
			}
			
			if (!this._isOnScreen){
				return;
			}
			
			// 150, 170 and 190 degrees per second on X, Y and Z, scaled by deltaTime.
			this._coreGo.transform.Rotate(150 * Time.deltaTime, 170 * Time.deltaTime, 190 * Time.deltaTime);
		}
		
		public override void ChangeDirection (int dir)
		{
			base.ChangeDirection (dir);
		}
	}
}
