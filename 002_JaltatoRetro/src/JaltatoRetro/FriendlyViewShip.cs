using System;
using UnityEngine;

namespace JaltatoRetro {
	/// <summary>
	/// Allied ship view built on the enemy view, sharing its weapons and effects.
	/// </summary>
	public class FriendlyViewShip : EnemyViewShip {

		protected int	_randomTargetRefresh = 0;

		public FriendlyViewShip() {
		}

		public new	static	FriendlyViewShip CreateFromLogic(FriendlyLogicShip friendlyShipLogic) {

			// The view type name comes from the logic type name by swapping the class name part,
			// e.g. FriendlyLogicShip_Pod becomes JaltatoRetro.FriendlyViewShip_Pod.
			string typeToFetch = "JaltatoRetro." + friendlyShipLogic.GetType().Name.Replace(typeof(FriendlyLogicShip).Name,typeof(FriendlyViewShip).Name);

			Type friendlyShipType = ReflectionUtils.GetTypeUsingAssembly(typeToFetch, new JaltatoRetroLocator());

			// Every friendly logic type needs a matching view class; otherwise null is returned.
			if (null == friendlyShipType) { 
				Trace.LogError(typeToFetch + " view class must be defined!");
				return null;
			}

			FriendlyViewShip comp = Activator.CreateInstance(friendlyShipType) as FriendlyViewShip;

			comp.logic = friendlyShipLogic;
			// Tagged as Player so collisions treat it as on the player's side.
			comp.collisionTag = "Player";

			return comp;
		}

		/// <summary>
		/// Target is kept on the first weapon and reselected when missing, destroyed, or every 10th
		/// call.
		/// </summary>
		public virtual WeaponTarget FindTarget() {
			_randomTargetRefresh++;

			if (_weapons.Count > 0) {
				WeaponView mainWeapon = _weapons[0];
				if (null == mainWeapon) { 
					return WeaponTarget.NULL; }

				//Replace NULL or destroyed target,or random lock new target each 10 frames
				if (mainWeapon.currentTarget == WeaponTarget.NULL || (mainWeapon.currentTarget != null && mainWeapon.currentTarget.targetGameobject == null) || (_randomTargetRefresh % 10 == 0)) {
					mainWeapon.currentTarget = mainWeapon.GetEnemyTargetPosition();
				}

				return mainWeapon.currentTarget;
			}

			return WeaponTarget.NULL;
		}
	}
}
