/*
 * Base view for enemy ships. A static factory builds the matching view subclass by reflection from
 * a logic ship. Each frame, the view drives a white flash material value from the logic's
 * attributes. A static field remembers the enemy view most recently hit: bullet and ship
 * collisions set it, and the death of that same ship clears it. Subclasses add per-type animation
 * by overriding the setup, update, collision and death hooks, and each calls the base version.
 */
using System;
using telvaTro.Factories;
using UnityEngine;

namespace JaltatoRetro
{
	public class EnemyViewShip : GenericViewShip
	{
		/// <summary>
		/// Shared by every enemy view; holds the last enemy hit by a bullet or a ship, or null once
		/// that ship has died.
		/// </summary>
		public static EnemyViewShip LAST_HIT = null;

		protected Transform _shipPartsContainer;
		public float _rollAmount;
	
		protected bool fxFlash;
		protected bool fxWhite;
		protected AttributeLogic fxAttribute;
		protected AttributeLogic whiteAttribute;
		protected bool _lastResult;
		
		public static EnemyViewShip CreateFromLogic(EnemyLogicShip enemyShipLogic)
		{
			// Maps the logic type name to a view type name, e.g. EnemyLogicShip_Mine becomes
			// JaltatoRetro.EnemyViewShip_Mine; the view class must live in this namespace.
			string classeName = "JaltatoRetro." +
                enemyShipLogic.GetType().Name.Replace(typeof(EnemyLogicShip).Name, typeof(EnemyViewShip).Name);
			// Returns null when no type of that name is found, and the factory then returns null,
			// so callers must check the result.
			Type initType = ReflectionUtils.GetTypeUsingAssembly(classeName, new JaltatoRetroLocator());
			if (initType == null)
			{
				Trace.LogError(classeName + " view class must be defined!");
                return null;
			}

			// Activator needs a public parameterless constructor on the found view type to build
			// it.
			EnemyViewShip enemyShipView = System.Activator.CreateInstance(initType) as EnemyViewShip;
            enemyShipView.logic = enemyShipLogic;
			enemyShipView.collisionTag = "Enemy";

			return enemyShipView;
		}
		
		protected override GameObject GetPrefab(string shipPrefabName)
        {
        	return ResourcesManager.Self.LoadViewEnemyShipPreafab(shipPrefabName);
        }
		
		public override void Update()
		{
			base.Update();

			if (shipGameObject == null)
			{
				return;
			}

			// The attribute is looked up once and cached, so later frames read its value without
			// another lookup.
			if (whiteAttribute == null)
			{
				whiteAttribute = this.logic.attributes.GetAttribute("FX_white");
			}

			// The flash is on while FX_white is positive, unless DamageReduction is 100 or more;
			// for example, FX_white 0.5 with reduction 50 sets the material value to 1 on every
			// such frame.
			if (whiteAttribute.floatValue > 0.0f && (this.logic.attributes.GetAttribute("DamageReduction").floatValue < 100.0f))
			{
				this.fxWhite = true;
				
				GameObjectFactory.SetGameObjectMaterialFloatRecursive(shipGameObject, "_Sbrillume", 1.0f);
			}
			else 
			{ 
				// The flag makes the reset to 0 happen once, on the first frame after the flash
				// ends, instead of every frame.
				if (this.fxWhite)
				{
					GameObjectFactory.SetGameObjectMaterialFloatRecursive (this.shipGameObject, "_Sbrillume", 0.0f);
					this.fxWhite = false;
				}
			}
		}

		
		protected override void ShipDeath (bool win)
		{
			CreateACloneAndAddPrefabAsChild();
			GameCameraView.shakeForce += 1;
			// Clears the shared reference only if it points at this ship, so a newer hit on
			// another enemy is kept.
			if (LAST_HIT == this)
				LAST_HIT = null;
			base.ShipDeath (win);
		}

		public override bool IsOnScreen ()
		{
			bool resul = base.IsOnScreen ();

			return resul;
		}
		
		protected override void hCollisionEnterWithBullet(Bullet otherCollidableBullet)
		{
			base.hCollisionEnterWithBullet(otherCollidableBullet);
			LAST_HIT = this;
		}
		
		protected override void hCollisionEnterWithShip(GenericViewShip otherCollidableShip)
		{
			base.hCollisionEnterWithShip(otherCollidableShip);
			LAST_HIT = this;
		}
		
		protected void DefaultHitFx(Bullet otherCollidableBullet)
		{
		}
		
		protected void DefaultHitShipFx()
		{
		}
		
		protected void DefaultExplosionFx()
		{
			if (this._shipGameObject != null)
			{
			}
		}
    }
}
