/*
 * Update just calls base.Update; dying awards nothing, as in FriendlyLogicShip.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class FriendlyLogicShip_Pod : FriendlyLogicShip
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
