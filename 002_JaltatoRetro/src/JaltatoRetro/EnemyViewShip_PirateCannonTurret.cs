/*
 * Pirate cannon turret view whose head turns toward the player at a speed read from its first
 * weapon's attributes. When a rotation constraint is set, the head's local Z angle is clamped to a
 * symmetric range. Collisions and death go through the base enemy view's default effect hooks, and
 * death adds a camera shake of 5.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class EnemyViewShip_PirateCannonTurret : EnemyViewShip
	{ 
		protected Transform _head;
		protected float _rotationConstraint;
		protected float _rotationSpeed = 1.0f;

		public override void Initialize()
		{
			base.Initialize();
		}
		
		protected override void SetUpLogic()
		{
			base.SetUpLogic();

			_head = _shipGameObject.transform.FindChild("_root_cannon_turr_R");

			// Setup needs at least one weapon reference, and GetWeaponByName must return a
			// WeaponLogic_Base for it; a RotationConstraint of 0 means no clamp, and RotationSpeed
			// defaults to 1.
			string weaponFileName = this.logic.shipDef.weaponRefs[0].weaponDefFileName;
			WeaponLogic_Base weaponBase = (WeaponLogic_Base)this.logic.GetWeaponByName(weaponFileName);
            
			this._rotationConstraint = weaponBase.attributes.GetFloat("RotationConstraint", 0.0f);
			this._rotationSpeed = weaponBase.attributes.GetFloat("RotationSpeed", 1.0f);
		}
		
		public override void Update()
		{
			base.Update();

			if (PlayerViewShip.current == null)
			{
				// player ship dont found.
				return;
			}
			if (PlayerViewShip.current.shipGameObject == null)
			{
				// player ship dont found.
				return;
			}
			Transform playerTransform = PlayerViewShip.current.shipGameObject.transform;
			
			if (_head == null)
			{
				return;
			}
			if (_head.transform == null)
			{
				return;
			}
			
			Quaternion wantedRotation = Quaternion.LookRotation(playerTransform.position  - _head.transform.position) * Quaternion.Euler(-90.0f, 90.0f, 0);
			
			_head.transform.rotation = Quaternion.Slerp(_head.transform.rotation, wantedRotation, Time.deltaTime * _rotationSpeed);

			// The clamp works on Euler Z between 0 and 360: values below 180 count as positive
			// angles, and the rest as negative angles wrapped around 360.
			Vector3 eulerRotations = _head.transform.localRotation.eulerAngles;
			float newZ = eulerRotations.z;

			if (this._rotationConstraint != 0.0f)
			{
				// With a constraint of 30, a Z of 45 becomes 30, a Z of 300 (that is, -60) becomes
				// 330 (-30), and a Z of 10 or 350 stays as it is.
				if(newZ < 180.0f)
				{
					if (newZ > this._rotationConstraint)
					{
						newZ = this._rotationConstraint;
					}
				}
				else 
					if(newZ < (360.0f - this._rotationConstraint))
					{
						newZ = (360.0f - this._rotationConstraint);
					}
			}
			
			// Writing back localEulerAngles keeps X and Y as Slerp left them and replaces only Z.
			_head.transform.localEulerAngles = new Vector3(eulerRotations.x, eulerRotations.y, newZ);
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
			GameCameraView.shakeForce += 5;
			base.ShipDeath();
		}
	}
}
