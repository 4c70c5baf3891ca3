/*
 * Update only forwards to base.Update, so it behaves exactly like EnemyLogicShip.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class EnemyLogicShip_MagTurret : EnemyLogicShip
	{
		//--------------
		// Unity methods
		//--------------
		public override void Update()
		{
				base.Update();
		}
	}
}
