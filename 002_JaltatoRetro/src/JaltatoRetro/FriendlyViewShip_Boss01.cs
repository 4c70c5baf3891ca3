/*
 * Boss01 view ship that keeps the base ship behaviour and adds effects: particles on ship contact
 * and bullet hits, and on death a blood explosion, a white screen flash and a camera shake. Its
 * lifecycle overrides only forward to the base class.
 */
using UnityEngine;

namespace JaltatoRetro {
	public class FriendlyViewShip_Boss01 : FriendlyViewShip {

		public FriendlyViewShip_Boss01() {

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

			// This runs on every collision-stay callback, so a new Particles01 burst appears at
			// the other ship for each call, and each burst gets an AutoDestroyScript with a 0.5
			// duration.
			GameObject cPS1	=	ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("Particles01");
			cPS1.transform.position = otherCollidableShip.shipGameObject.transform.position;
			cPS1.AddComponent<AutoDestroyScript>().duration = 0.5f;
		}
		

		/// <summary>
		/// Left empty and never calls the base version, so touching a friendly ship gets no
		/// reaction from this class.
		/// </summary>
		protected override void hCollisionStayWithShipFriend(GenericViewShip otherCollidableShip) {

		}

		protected override void hCollisionEnterWithBullet(Bullet otherCollidableBullet) {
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
					// Parenting, zeroing the local position and then unparenting puts the
					// explosion at the ship's origin and leaves it detached from the ship.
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
