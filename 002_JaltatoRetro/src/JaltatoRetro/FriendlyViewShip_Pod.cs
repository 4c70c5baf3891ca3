/*
 * Pod view ship that adds particles on ship contact and bullet hits, and on death a blood
 * explosion, a white flash at 0.4 alpha and a camera shake of 6. Its other overrides only forward
 * to the base class.
 */
using UnityEngine;

namespace JaltatoRetro {
	public class FriendlyViewShip_Pod : FriendlyViewShip {

		public FriendlyViewShip_Pod() {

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

			// Spawned on every collision-stay call at the other ship's position. Each burst
			// carries an AutoDestroyScript with a 0.5 duration.
			GameObject cPS1	=	ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("Particles01");
			cPS1.transform.position = otherCollidableShip.shipGameObject.transform.position;
			cPS1.AddComponent<AutoDestroyScript>().duration = 0.5f;
		}
		

		/// <summary>
		/// Empty without calling the base version, so contact with friendly ships triggers nothing
		/// here.
		/// </summary>
		protected override void hCollisionStayWithShipFriend(GenericViewShip otherCollidableShip) {

		}

		protected override void hCollisionEnterWithBullet(Bullet otherCollidableBullet) {
			// Both effects go to the bullet's position before the base handles the hit. Only
			// ExploBase is null-checked.
			GameObject cPS1	=	ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("Particles02");
			cPS1.transform.position = otherCollidableBullet.GetPosition();

			GameObject PS1	=	ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("ExploBase");
			if (PS1 != null) {
				PS1.transform.position = otherCollidableBullet.GetPosition();
			}

			base.hCollisionEnterWithBullet (otherCollidableBullet);
		}

		protected override void ShipDeath() {
			if (_shipGameObject != null){
				GameObject PS1	=	ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("ExploBlood");
				if (PS1 != null) {
					// Parent, zero, unparent: this puts the explosion at the ship's origin, and it
					// stays detached from the ship afterward.
					PS1.transform.parent = _shipGameObject.transform;
					PS1.transform.localPosition = Vector3.zero;
					PS1.transform.parent = null;
				}
			}

			QuadFaderScript fader = QuadFaderScript.CreateFadeOut();
			fader.color =	Color.white;
			fader.maxAlpha =	0.4f;

            GameCameraView.shakeForce += 6;

			base.ShipDeath();
		}
	}
}
