/*
 * Dart player ship view that animates its model. The hull eases toward a target pose, and the
 * parts container tilts up to 50 degrees with vertical speed. ChangeDirection starts a two-stage
 * turn through a middle pose that Update completes.
 */
using UnityEngine;
using System;

namespace JaltatoRetro
{
	public class PlayerViewShip_Dart : PlayerViewShip
	{
		protected Transform _hullTransform;
		protected Transform _mulefix;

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

		public override void Initialize ()
		{
			base.Initialize ();
		}

		protected override void SetUpLogic ()
		{
			base.SetUpLogic ();
			_mulefix = _shipGameObject.transform.FindChild("shipPartsContainer");
			_hullTransform = _shipGameObject.transform.FindChild("shipPartsContainer/hull");
		}

		public override void Update ()
		{
			base.Update ();

			// Animation is skipped without the hull node. The hull sits under shipPartsContainer,
			// so a found hull means _mulefix is set too.
			if(_hullTransform == null) return;

			_hullTransform.localRotation = Quaternion.Slerp(_hullTransform.localRotation, _hullRotationTarget, 10f*Time.deltaTime);

			float _xRotation = 0f;

			if(_verticalSpeed != 0) {
				_xRotation = 10f;
			} else {
				_xRotation = 4f;
			}

			// Target tilt is 360 ± 50 degrees on x, by the sign of the vertical speed. It eases at
			// rate 10 while moving vertically and at rate 4 when level.
			_mulefix.localRotation = Quaternion.Slerp(_mulefix.localRotation, Quaternion.Euler(new Vector3(360 + (Math.Sign(_verticalSpeed)*50),0f,0f)),_xRotation*Time.deltaTime);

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
				_changingDirectionTime += Time.deltaTime;
			}

		}


		public override void ChangeDirection (int dir)
		{
			base.ChangeDirection (dir);
			// Example dir 1: the hull snaps to LEFT_END, eases toward RIGHT_MID, and after 0.3 s
			// eases toward RIGHT_END.
			if(dir >= 1) {
				_hullTransform.localRotation = LEFT_END;
				_hullRotationTarget = RIGHT_MID;
			}
			if(dir <= -1) {
				_hullTransform.localRotation = RIGHT_END;
				_hullRotationTarget = LEFT_MID;
			}
			_changingDirection = true;
			_changingDirectionTime = 0f;
		}

	}
}
