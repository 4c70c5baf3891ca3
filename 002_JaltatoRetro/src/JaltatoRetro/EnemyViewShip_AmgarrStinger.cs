/*
 * Gives each stinger a random starting roll between 0 and 300 and a roll speed of 100 to 125 per
 * second, then advances the roll amount every frame.
 */
using UnityEngine;
using System;

namespace JaltatoRetro
{
	public class EnemyViewShip_AmgarrStinger : EnemyViewShip
	{
		float rollSpeed;
		
		public override void Initialize()
		{
			base.Initialize();
			
			_rollAmount = UnityEngine.Random.Range(0f, 300f);
			rollSpeed = 100f + UnityEngine.Random.Range(0f, 25f);
		}
		
		protected override void SetUpLogic()
		{
			base.SetUpLogic();
		}
		
		public override void Update()
		{
			base.Update();

			_rollAmount += rollSpeed * Time.deltaTime;
		}
		
		public override void ChangeDirection (int dir)
		{
			base.ChangeDirection (dir);
		}
	}
}
