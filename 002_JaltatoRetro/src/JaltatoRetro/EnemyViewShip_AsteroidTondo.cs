/*
 * Tondo asteroid view. Setup picks a random orientation and random per-axis spin speeds for the
 * parts container, then removes the mesh collider. Update spins the container only while the ship
 * is on screen. Unlike the other asteroid views, it leaves weapons as the base sets them.
 */
using UnityEngine;
using System;

namespace JaltatoRetro
{
	public class EnemyViewShip_AsteroidTondo : EnemyViewShip
	{
		protected Transform _coreGo;
		
		protected float rotSpeedX;
		protected float rotSpeedY;
		protected float rotSpeedZ;

		protected override void SetUpLogic()
		{
			base.SetUpLogic();

			this._coreGo = this._shipGameObject.transform.FindChild("shipPartsContainer");
			// Integer ranges give whole angles from 0 to 359 on each axis.
			this._coreGo.transform.localRotation = Quaternion.Euler(	(float)UnityEngine.Random.Range(0, 360),
			                                                       		(float)UnityEngine.Random.Range(0, 360),
			                                                       		(float)UnityEngine.Random.Range(0, 360));

            this.rotSpeedX = (float)UnityEngine.Random.Range(-10, 10);
            this.rotSpeedY = (float)UnityEngine.Random.Range(-10, 10);
            this.rotSpeedZ = (float)UnityEngine.Random.Range(-10, 10);

			UnityEngine.Object.Destroy(_shipGameObject.GetComponent<MeshCollider>());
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
			// Speeds are per second and scaled by deltaTime, so the spin rate does not depend on
			// frame rate.
			this._coreGo.transform.Rotate(this.rotSpeedX * Time.deltaTime, this.rotSpeedY * Time.deltaTime, this.rotSpeedZ * Time.deltaTime);
		}
	}
}
