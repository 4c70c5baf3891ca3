/*
 * Friendly ship whose death awards nothing: ShipDeath only flags destruction and writes DEATH.
 */
using telvaTro.Events;
using telvaTro.Processes;
using UnityEngine;

namespace JaltatoRetro
{
	public class FriendlyLogicShip : EnemyLogicShip
	{
		public override void ShipDeath()
		{
			_toDestroy = true;
			_eventManager.WriteEvent(this, "DEATH");
		}
	}
}
