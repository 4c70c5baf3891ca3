/*
 * Behaves as FriendlyLogicShip: dying only flags destruction and writes DEATH.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class FriendlyLogicShip_MagTurret : FriendlyLogicShip
	{
		
	}
}
