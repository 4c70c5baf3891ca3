/*
 * Enemy command-bridge view that keeps the base ship behaviour and layers the default effects on
 * top: a hit effect on each frame of ship contact, one for each bullet hit, and an explosion on
 * death. Each effect is played before the base logic runs.
 */
using UnityEngine;

namespace JaltatoRetro {
public class EnemyViewShip_CommandBridge : EnemyViewShip
{
	public override void Initialize ()
	{
		base.Initialize ();
	}

	protected override void SetUpLogic ()
	{
		base.SetUpLogic ();
	}

	public override void Update ()
	{
		base.Update ();
	}

	public override void ChangeDirection (int dir)
	{
		base.ChangeDirection (dir);
	}

	protected override void hCollisionStayWithShip (GenericViewShip otherCollidableShip)
	{
		base.hCollisionStayWithShip (otherCollidableShip);
		DefaultHitShipFx();
	}
	
	protected override void hCollisionEnterWithBullet (Bullet otherCollidableBullet)
	{
		DefaultHitFx(otherCollidableBullet);
		base.hCollisionEnterWithBullet (otherCollidableBullet);
	}
	
	protected override void ShipDeath ()
	{
		DefaultExplosionFx();
		base.ShipDeath ();
	}
}
}
