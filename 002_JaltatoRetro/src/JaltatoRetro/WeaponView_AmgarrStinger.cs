/*
 * Keeps each enemy weapon inactive until its own random start time has passed, then turns it on
 * once. On every fire tick, it aims each launcher's bullet along the reversed offset to a target.
 */
using System;
using UnityEngine;

namespace JaltatoRetro
{
	public class WeaponView_AmgarrStinger : WeaponView
	{
		private float randomDelay;
        private float randomStart;
		private bool firstTime = true;

		public WeaponView_AmgarrStinger()
		{
		}

		public override void Initialize()
		{
			// Update adds up deltaTime until it reaches this value.
			randomStart = UnityEngine.Random.Range(0f, 5f);
			base.Initialize();
		}

		public override void Update()
		{
			if (this.randomDelay < this.randomStart)
			{
				this.randomDelay += Time.deltaTime;
				this.logic.active = false;
			}
			else if (this.firstTime)
			{
				// Runs only once, so after that the base code controls logic.active.
				this.logic.active = true;
				this.firstTime = false;
			}
			base.Update();
		}

		public override void FireUpdate()
		{
			base.FireUpdate();
			if (!this.CheckFire())
			{
				return;
			}
			foreach (BulletShooterView current in this._bulletShooters)
			{
				Bullet bullet = current.Fire(0);
				if (!(bullet == null))
				{
					Vector3 deltaVector = (this.GetPlayerAndFriendAsTargetPosition() ?? WeaponTarget.NULL).deltaVector;
					// A zero offset is skipped because LookRotation needs a non-zero direction.
					if (deltaVector.magnitude != 0f)
					{
						Quaternion startRotation = Quaternion.LookRotation(-deltaVector);
						bullet.SetStartPosition(current.transform.position);
						bullet.SetStartRotation(startRotation);
						bullet.MuzzleFlashOnShip();
					}
				}
			}
		}
	}
}
