/*
 * Saucer scout view that spins the disc under shipPartsContainer/saucer at 400 degrees per second
 * about its Z axis, and skips the spin when the prefab has no such child.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class EnemyViewShip_SaucerScout : EnemyViewShip
	{
		protected Transform _disc;
		
		public override void Initialize()
		{ 
			base.Initialize();
		}
		
		protected override void SetUpLogic()
		{
			base.SetUpLogic();
			
			_disc = _shipGameObject.transform.Find("shipPartsContainer/saucer/disc");
		}
		
		public override void Update()
		{
			base.Update();
			
			if (this._disc != null)
			{
				this._disc.transform.Rotate(0, 0, Time.deltaTime * 400);
			}
		}
	}
}
