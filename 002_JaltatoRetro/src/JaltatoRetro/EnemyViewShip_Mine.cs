/*
 * Mine view that gives its parts container a random starting orientation and random per-axis spin
 * speeds, then spins it each frame only while on screen. Unlike the asteroid views, it keeps its
 * collider and weapons.
 */
using UnityEngine;
using System;

namespace JaltatoRetro
{
	public class EnemyViewShip_Mine : EnemyViewShip
	{
		protected Transform _coreGo;
		
		protected float rotSpeedX;
		protected float rotSpeedY;
		protected float rotSpeedZ;

		protected override void SetUpLogic()
		{
			base.SetUpLogic();

			this._coreGo = this._shipGameObject.transform.FindChild("shipPartsContainer");
			this._coreGo.transform.localRotation = Quaternion.Euler(	(float)UnityEngine.Random.Range(0, 360),
			                                                       		(float)UnityEngine.Random.Range(0, 360),
			                                                       		(float)UnityEngine.Random.Range(0, 360));

            // The integer range excludes 8, so each speed is -8 to 7 degrees per second, a
            // slightly slower spin than the asteroids' -10 to 9.
            this.rotSpeedX = (float)UnityEngine.Random.Range(-8, 8);
            this.rotSpeedY = (float)UnityEngine.Random.Range(-8, 8);
            this.rotSpeedZ = (float)UnityEngine.Random.Range(-8, 8);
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
			this._coreGo.transform.Rotate(this.rotSpeedX * Time.deltaTime, this.rotSpeedY * Time.deltaTime, this.rotSpeedZ * Time.deltaTime);
		}
	}
}
