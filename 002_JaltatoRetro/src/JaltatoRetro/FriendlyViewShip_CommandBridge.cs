/*
 * Command bridge view ship that keeps all base behaviour and adds only the shared default effects:
 * a hit effect on ship contact and on bullet hits, and an explosion before the base death handling
 * runs.
 */
using UnityEngine;

namespace JaltatoRetro {
	public class FriendlyViewShip_CommandBridge : FriendlyViewShip {

		public FriendlyViewShip_CommandBridge() {

		}

		public override void Initialize() {
			base.Initialize();
		}

		protected override void SetUpLogic() {
			base.SetUpLogic();
		}

		public override void Update() {
			base.Update ();
		}

		public override void ChangeDirection(int dir) {
			base.ChangeDirection(dir);
		}

		protected override void hCollisionStayWithShip(GenericViewShip otherCollidableShip) {
			base.hCollisionStayWithShip (otherCollidableShip);
			DefaultHitShipFx();
		}

		protected override void hCollisionEnterWithBullet(Bullet otherCollidableBullet) {
			// The effect is spawned before the base class handles the bullet.
			DefaultHitFx (otherCollidableBullet);
			base.hCollisionEnterWithBullet (otherCollidableBullet);
		}

		protected override void ShipDeath() {
			DefaultExplosionFx();
			base.ShipDeath();
		}
	}
}
