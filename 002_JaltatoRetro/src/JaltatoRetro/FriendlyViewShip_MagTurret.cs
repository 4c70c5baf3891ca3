/*
 * Turret view that turns its head toward the target chosen by FindTarget each frame. The turn
 * eases in at RotationSpeed and can be clamped by RotationConstraint, both read in SetUpLogic from
 * the first weapon's attributes with defaults of 2 and 0. With no target, the head eases back to
 * rest instead of holding still.
 */
using UnityEngine;

namespace JaltatoRetro {
	public class FriendlyViewShip_MagTurret : FriendlyViewShip {

		protected Transform	_head;
		protected float			_rotationConstraint;
		protected float			_rotationSpeed	=	2;

		public FriendlyViewShip_MagTurret() {

		}

		public override void Initialize() {
			base.Initialize();
		}

		protected override void SetUpLogic() {
			base.SetUpLogic();
			_head	=	_shipGameObject.transform.FindChild("_root_MAG_turret");

			string weaponName = logic.shipDef.weaponRefs[0].weaponDefFileName;
			WeaponLogic_Base weapon = logic.GetWeaponByName(weaponName);
			_rotationConstraint = weapon.attributes.GetFloat("RotationConstraint",0);
			_rotationSpeed			=	weapon.attributes.GetFloat("RotationSpeed",2);
		}

		public override void Update() {
			base.Update ();
			// This check comes before FindTarget, so without a head the target refresh counter
			// does not advance.
			if (null == _head) { return; }

			WeaponTarget target = FindTarget();
			Quaternion newDir = Quaternion.LookRotation(target.position - _head.transform.position)*Quaternion.Euler(-90, 90, 0);

			if (target == WeaponTarget.NULL) {
				// The NULL target swaps in the identity rotation, so the head drifts back to its
				// rest rotation.
				newDir =	Quaternion.Euler(0, 0, 0);
			}

			// The blend factor is deltaTime times speed. At speed 2 and 60 fps, each frame covers
			// about a thirtieth of the remaining angle.
			_head.transform.rotation = Quaternion.Slerp(_head.transform.rotation, newDir, Time.deltaTime * _rotationSpeed);

			Vector3 eulerAngle = _head.transform.localRotation.eulerAngles;
			float newYangle = eulerAngle.z;

			// Zero means no clamp. Otherwise z stays within plus or minus the constraint in 0–360
			// form: with 30, an angle of 100 becomes 30 and 250 becomes 330.
			if (_rotationConstraint != 0){	
				if (newYangle < 180){
					if (newYangle > _rotationConstraint){
						newYangle = _rotationConstraint;
					}
				}else if (newYangle < 360 - _rotationConstraint){
					newYangle = 360 - _rotationConstraint;
				}
			}

			_head.transform.localEulerAngles = new Vector3(eulerAngle.x, eulerAngle.y, newYangle);
		}

		public override void ChangeDirection(int dir) {
			base.ChangeDirection(dir);
		}

		protected override void hCollisionStayWithShip(GenericViewShip otherCollidableShip) {
			base.hCollisionStayWithShip (otherCollidableShip);
			DefaultHitShipFx();
		}

		protected override void hCollisionEnterWithBullet(Bullet otherCollidableBullet) {
			DefaultHitFx (otherCollidableBullet);
			base.hCollisionEnterWithBullet (otherCollidableBullet);
		}

		protected override void ShipDeath() {
			if (_shipGameObject != null){
				// Placed at the ship's origin through a brief parenting, then detached. The result
				// of LoadCommonPrefab_PlatformDependent is not null-checked here.
				GameObject PS1	=	ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("ExploCompound02");
				PS1.transform.parent = _shipGameObject.transform;
				PS1.transform.localPosition = Vector3.zero;
				PS1.transform.parent = null;
			}
			GameCameraView.shakeForce += 5;

			// A white fade-out capped at 0.2 alpha, added on top of a camera shake of 5.
			QuadFaderScript fader = QuadFaderScript.CreateFadeOut();
			fader.color =	Color.white;
			fader.maxAlpha =	0.2f;

			base.ShipDeath();
		}
	}
}
