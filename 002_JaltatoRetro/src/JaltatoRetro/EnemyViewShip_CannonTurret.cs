/*
 * Keeps an enemy turret's head aimed at the player ship, turning it gradually and optionally
 * capping its local roll. SetUpLogic finds the head transform and reads the turn rate and roll
 * limit from the first weapon in the ship definition. Update then uses those values each frame,
 * after the base update. On death the turret adds camera shake before the base death runs.
 */
using UnityEngine;

namespace JaltatoRetro {
	public class EnemyViewShip_CannonTurret : EnemyViewShip
	{
		protected Transform _head;
		protected float _rotationConstraint;
		protected float _rotationSpeed = 1f;
		
		public override void Initialize ()
		{
			base.Initialize();
		}
		 
		protected override void SetUpLogic ()
		{
			base.SetUpLogic ();
			
			_head = _shipGameObject.transform.FindChild("_root_cannon_turr_R/root");
			
			string weaponRef = logic.shipDef.weaponRefs[0].weaponDefFileName;
			
			WeaponLogic_Base weaponLogic = logic.GetWeaponByName( weaponRef );
			
			// A limit of 0, the default, switches off the roll clamp in Update.
			_rotationConstraint = weaponLogic.attributes.GetFloat("RotationConstraint", 0f);
			_rotationSpeed = weaponLogic.attributes.GetFloat("RotationSpeed", 1f);
		}
		
		public override void Update ()
		{
			base.Update ();
			
			if( PlayerViewShip.current.shipGameObject == null ) return;
			if( _head == null ) return;
			
			if( _head.transform == null )return;
			
			var targetRotation = Quaternion.LookRotation(PlayerViewShip.current.shipGameObject.transform.position - _head.transform.position);
			// Slerp by deltaTime × speed moves the head a fraction of the remaining angle each
			// frame, so it eases toward the target instead of snapping; at speed 1 and 60 fps each
			// step covers about 1/60 of the gap.
			_head.transform.rotation = Quaternion.Slerp(_head.transform.rotation, targetRotation, Time.deltaTime * _rotationSpeed);
			
			Vector3 eulerAngles = _head.transform.localRotation.eulerAngles;
			
			float Z = eulerAngles.z;
			
			// Euler z comes back in the 0–360 range, so values under 180 count as positive roll
			// and values above as negative; with a limit of 30, z = 50 becomes 30 and z = 300
			// becomes 330.
			if( _rotationConstraint != 0 )
			{
				if( Z < 180 )
				{
					if( Z > _rotationConstraint ) Z = _rotationConstraint;
				}
				else
				{
					if( Z < (360f-_rotationConstraint) ) Z = 360f-_rotationConstraint;
				}
			}
			
			_head.transform.localEulerAngles = new Vector3(eulerAngles.x, eulerAngles.y, Z);
		}

		public override void ChangeDirection (int dir)
		{
			base.ChangeDirection (dir);
		}
		
		protected override void ShipDeath ()
		{
			GameCameraView.shakeForce += 5f;
			
			base.ShipDeath ();
		}
	}
}
