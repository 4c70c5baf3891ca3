/*
 * Mule player ship view. The hull eases toward a target pose, and the parts container tilts up to
 * 40 degrees with vertical speed. A turn passes through a middle pose before the end pose. During
 * a turn the two side modules are held at 180 degrees about y, and afterward they ease back to
 * their default rotation.
 */
using UnityEngine;
using System;

namespace JaltatoRetro
{
	public class PlayerViewShip_Mule : PlayerViewShip
	{
		protected Transform _hullTransform;
		protected Transform _mulefix;
		
		protected Transform _lmodule;
		protected Transform _rmodule;

		protected bool _changingDirection = false;
		protected float _changingDirectionTime = 0f;
		/// <summary>
		/// Facing-right rest pose by default.
		/// </summary>
		protected Quaternion _hullRotationTarget = RIGHT_END;

		static Quaternion RIGHT_MID = Quaternion.Euler(new Vector3(90f,180f,0));
		static Quaternion RIGHT_END = Quaternion.Euler(new Vector3(270f,270f,270f));
		static Quaternion LEFT_MID = Quaternion.Euler(new Vector3(90f,90f,90f));
		static Quaternion LEFT_END = Quaternion.Euler(new Vector3(270f,0f,0f));

		/// <summary>
		/// Module rest pose; MODULE_MID turns a module half around y while the hull turns.
		/// </summary>
		static Quaternion MODULE_DEFAULT = Quaternion.Euler(new Vector3(0f,0f,0f));
		static Quaternion MODULE_MID = Quaternion.Euler(new Vector3(0f,180f,0f));

		public override void Initialize ()
		{
			base.Initialize ();
		}

		protected override void SetUpLogic ()
		{
			base.SetUpLogic ();
			_mulefix = _shipGameObject.transform.FindChild("shipPartsContainer");
			_hullTransform = _shipGameObject.transform.FindChild("shipPartsContainer/hull");

			_lmodule = _shipGameObject.transform.FindChild("shipPartsContainer/hull/L_module");
			_rmodule = _shipGameObject.transform.FindChild("shipPartsContainer/hull/R_module");
		}

		public override void Update ()
		{
			base.Update ();
			
			// Animation is skipped without the hull node. The hull lies under shipPartsContainer,
			// so a found hull means _mulefix is set too.
			if(_hullTransform == null) return;

			_hullTransform.localRotation = Quaternion.Slerp(_hullTransform.localRotation, _hullRotationTarget, 10f*Time.deltaTime);

			float _xRotation = 0f;
			
			if(_verticalSpeed != 0) {
				_xRotation = 10f;
			} else {
				_xRotation = 4f;
			}

			// Target tilt is 360 ± 40 degrees on x, by the sign of the vertical speed. It eases at
			// rate 10 while moving vertically and at rate 4 when level.
			_mulefix.localRotation = Quaternion.Slerp(_mulefix.localRotation, Quaternion.Euler(new Vector3(360 + (Math.Sign(_verticalSpeed)*40),0f,0f)),_xRotation*Time.deltaTime);
			
			if(_changingDirection){
				// After 0.3 s toward the middle pose, the target moves on to the matching end pose
				// and the turn ends.
				if(_changingDirectionTime > 0.3f){
					if(_hullRotationTarget == RIGHT_MID) {
						_hullRotationTarget = RIGHT_END;
						_changingDirection = false;
					}
					if(_hullRotationTarget == LEFT_MID) {
						_hullRotationTarget = LEFT_END;
						_changingDirection = false;
					}
				}

				// The modules snap to the flipped pose on every turning frame, including the frame
				// the turn ends. After that they ease back at rate 10.
				_lmodule.localRotation = MODULE_MID;
				_rmodule.localRotation = MODULE_MID;

				_changingDirectionTime += Time.deltaTime;
			} else {
				_lmodule.localRotation = Quaternion.Slerp(_lmodule.localRotation, MODULE_DEFAULT, 10f*Time.deltaTime);
				_rmodule.localRotation = Quaternion.Slerp(_rmodule.localRotation, MODULE_DEFAULT, 10f*Time.deltaTime);	
			}
		}


		public override void ChangeDirection (int dir)
		{
			base.ChangeDirection (dir);
			// dir 0 changes no pose and leaves the turn state as it is.
			if(dir >= 1) {
				// Example dir -1: the hull snaps to RIGHT_END, eases toward LEFT_MID, and after
				// 0.3 s eases toward LEFT_END.
				_hullTransform.localRotation = LEFT_END;
				_hullRotationTarget = RIGHT_MID;
			}
			if(dir <= -1) {
				_hullTransform.localRotation = RIGHT_END;
				_hullRotationTarget = LEFT_MID;
			}
			if(dir != 0) {
				_changingDirection = true;
				_changingDirectionTime = 0f;
			}
		}
	}
}
