/*
 * Turret view that turns its head transform toward the target picked by FindTarget each frame,
 * easing in and optionally clamping the swing. SetUpLogic has to run before Update, because it
 * finds the head and reads the turn speed and angle limit from the first weapon's attributes.
 */
using UnityEngine;

namespace JaltatoRetro {
	public class FriendlyViewShip_CannonTurret : FriendlyViewShip {

		protected Transform	_head;
		protected float			_rotationConstraint;
		protected float			_rotationSpeed	= 1;

		public FriendlyViewShip_CannonTurret() {
			
		}

		public override void Initialize() {
			base.Initialize();
		}

		protected override void SetUpLogic() {
			base.SetUpLogic();
			_head	= _shipGameObject.transform.FindChild("_root_cannon_turr_R");

			string weaponName = logic.shipDef.weaponRefs[0].weaponDefFileName;
			WeaponLogic_Base weapon = logic.GetWeaponByName(weaponName);
			// A constraint of 0, the default, leaves the head unclamped. RotationSpeed falls back
			// to 1, the field's starting value.
			_rotationConstraint = weapon.attributes.GetFloat("RotationConstraint",0);
			_rotationSpeed			=	weapon.attributes.GetFloat("RotationSpeed",1);
		}

		public override void Update() {
			base.Update ();

			WeaponTarget target = FindTarget();
			// FindTarget runs before the head checks, so its refresh counter advances even without
			// a head. With no target, the head keeps its last rotation.
			if (target == WeaponTarget.NULL) { return; }

			if (null == _head) { return; }

			if (null == _head.transform) { return; }

			Quaternion newDir = Quaternion.LookRotation(target.position - _head.transform.position)*Quaternion.Euler(-90, 90, 0);
			_head.transform.rotation = Quaternion.Slerp(_head.transform.rotation, newDir, Time.deltaTime * _rotationSpeed);

			Vector3 eulerAngle = _head.transform.localRotation.eulerAngles;
			float newYangle = eulerAngle.z;

			// Clamps the local z angle to plus or minus the constraint, written in the 0–360
			// range. With a constraint of 45, an angle of 60 becomes 45, 300 becomes 315, and 330
			// is kept.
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
			DefaultExplosionFx();
			GameCameraView.shakeForce += 5;

			base.ShipDeath();
		}
	}
}
