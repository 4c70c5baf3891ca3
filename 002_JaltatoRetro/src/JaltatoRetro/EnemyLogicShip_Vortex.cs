/*
 * Empty EnemyLogicShip subclass; its scoring and two-step death come unchanged.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class EnemyLogicShip_Vortex : EnemyLogicShip
	{

	}
}
