/*
 * Explosion view that replaces the bounce on ship collision with nothing, so it skips the base
 * bounce.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class EnemyViewShip_Explosion : EnemyViewShip
	{
		protected override void BounceOnCollision (GenericViewShip otherCollidableShip, float mul)
		{//no bounce
			
		}
	}
}
