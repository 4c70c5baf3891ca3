/*
 * Scene-side view of a ship: it owns the ship's GameObject, attaches behaviour scripts to it,
 * mirrors the logic's weapon and shield components as view objects, and turns collisions into
 * attribute changes, points and bounces. Assigning the logic property drives setup: PreSetUpLogic,
 * then SetUpLogic subscribes to the logic's events, gets the GameObject from the overridable
 * GetPrefab, and adds mover, shooter, collider and minimap scripts. Update toggles the collider
 * for ghost mode and refreshes the cached screen position on a timer. The OnCollision* entry
 * points dispatch by the other object's type into handlers that apply attribute modifier groups
 * and call BounceOnCollision. String-argument methods parse their inputs to position, move,
 * rotate, ease and attach prefabs, and they keep enter/exit state per chunk. Destroy undoes the
 * event subscriptions and destroys the GameObject; the logic's OnDestroy event leads there through
 * hLogicDestroyed.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Debug = UnityEngine.Debug;

using JaltatoRetro;

using telvaTro;
using telvaTro.Factories;
using telvaTro.XMLScript;
using telvaTro.Events;

namespace JaltatoRetro
{
	/// <summary>
	/// The base GetPrefab returns null and SetUpLogic dereferences its result, so a working ship
	/// view must come from a subclass that overrides GetPrefab. Code here checks for
	/// PlayerViewShip, EnemyViewShip and FriendlyViewShip to vary its behaviour.
	/// </summary>
	public class GenericViewShip : ICollidable, IJaltatoRetroView, IWeaponable
	{
		/// <summary>
		/// Kind of the most recent hit. ShipDeath reads it to pick which kill statistic an enemy's
		/// death adds to.
		/// </summary>
		public enum COLLIDERTYPE
		{
			BULLET,
			BOMB,
			SHIP,
		}

		////////////////////////////////////////////////////////////////////////////

		public bool extraSpeedOn = false;

		/// <summary>
		/// Raised from hLogicDestroyed before Destroy runs, so subscribers still see a live
		/// GameObject.
		/// </summary>
		public delegate void ShipViewEvent(GenericViewShip shipView);
		public event ShipViewEvent OnDestroy;

		public Collider collider;

		public FormationScript formation;
		public int trailIndex; // indice of ship in the enemy ship trail
		protected List<WeaponView> _weapons = new List<WeaponView>();
		protected List<ShieldView> _shields = new List<ShieldView>();
		/// <summary>
		/// Set by the bullet and ship-enter handlers. Its default is BULLET, the first enum value,
		/// so an enemy that dies without a recorded hit is counted as a bullet kill.
		/// </summary>
		public COLLIDERTYPE _lastCollision;

		/// <summary>
		/// Written only through the logic setter, which also runs the whole setup.
		/// </summary>
		protected GenericLogicShip _logic = null;
		protected string _collisionTag = null;
		protected GameObject _shipGameObject = null;
		public CPUMover mover;

		// INSIDE OUTSIDE
		protected bool _isOnScreen = false;
		/// <summary>
		/// Created only when shipDef.HpBar is set. Destroy, PostDestroyActions and ShipDeath each
		/// release it and set it to null, so later releases skip it.
		/// </summary>
		protected HUDHpBar_GenericShip _healthBar;

		public float shooterDelay = 0;

		/// <summary>
		/// SetUpLogic reads this only once, so it must be set before logic is assigned to affect
		/// whether a shooter script is added.
		/// </summary>
		public bool _canUseWeapon = true;

		protected float _verticalSpeed = 0f;
		protected float _horizontalSpeed = 0f;

		/// <summary>
		/// Screen-space position from Camera.main. Update refreshes it only when the throttle timer
		/// elapses, so between refreshes it can lag behind the transform.
		/// </summary>
		public Vector3 pos2D = Vector3.zero;
		public Transform myTransform;
		public Rect screenRect;

		/// <summary>
		/// World position sampled together with pos2D. Explosions are placed here instead of at the
		/// live transform.
		/// </summary>
		protected Vector3 _lastPos3D = Vector3.zero;

		public Vector3 lastFormationLookUp = Vector3.zero;

		/// <summary>
		/// Counts Update calls that reached the end. OnCollisionEnter ignores contacts until this
		/// reaches 3, so a new ship skips enemy-side enter collisions during its first three
		/// updates.
		/// </summary>
		protected int _collisionTime = 0;

		/// <summary>
		/// Seconds since the last screen-position refresh. On non-mobile it is forced to 1000 each
		/// frame, so the refresh runs every frame whenever the timer option is below that.
		/// </summary>
		protected float elapsed = 0f;

		protected int _horizontalDirection = 1;

		public bool fadedOut = false;

		/// <summary>
		/// Cached stat handles used by AddPointsOnHitToBulletWeaponOwner. ownerShipPoints and
		/// lifeUpCharge are looked up lazily on the first scoring hit.
		/// </summary>
		protected AttributeLogic pointsOnHit = null;
		protected AttributeLogic ownerShipPoints = null;
		protected AttributeLogic lifeUpCharge = null;

		////////////////////////////////////////////////////////////////////////////

		public Dictionary<string, GameObject> attachedPrefabs = new Dictionary<string, GameObject>();
		////////////////////////////////////////////////////////////////////////////

		public GenericViewShip()
		{
			// Initialize is virtual and is called from the base constructor, so a subclass
			// override runs before that subclass's own constructor body.
			Initialize();
		}

		/// <summary>
		/// Each assignment stores the logic, then runs PreSetUpLogic and SetUpLogic. Assigning
		/// twice repeats the event subscriptions and builds a second GameObject.
		/// </summary>
		public GenericLogicShip logic
		{
			get { return _logic; }
			set
			{
				_logic = value;

				PreSetUpLogic();
				SetUpLogic();
			}
		}

		/// <summary>
		/// Filled from the ship GameObject's hierarchy in SetUpLogic. hideShip and showShip skip
		/// entries that compare equal to null, such as destroyed renderers.
		/// </summary>
		public List<Renderer> shipRenderers = new List<Renderer>();

		public string collisionTag
		{
			get { return _collisionTag; }
			set { _collisionTag = value; }
		}

		public GameObject shipGameObject
		{
			get { return _shipGameObject; }
		}

		public int horizontalDirection
		{
			get { return _horizontalDirection; }
			set { _horizontalDirection = value; }
		}

		public float horizontalSpeed
		{
			get { return _horizontalSpeed; }
		}

		/// <summary>
		/// Hook that runs after _logic is stored and before SetUpLogic. The base does nothing.
		/// </summary>
		protected virtual void PreSetUpLogic()
		{
		}

		/// <summary>
		/// Only enables or disables the collected renderers. Colliders and scripts keep running.
		/// </summary>
		public void hideShip()
		{
			for (int i = 0; i < shipRenderers.Count; i++)
			{
				if (shipRenderers[i] != null)
				{
					shipRenderers[i].enabled = false;
				}
			}
		}

		public void showShip()
		{
			for (int i = 0; i < shipRenderers.Count; i++)
			{
				if (shipRenderers[i] != null)
				{
					shipRenderers[i].enabled = true;
				}
			}
		}

		/// <summary>
		/// The order matters. The GameObject must exist before scripts are added, and the health
		/// bar and scripts exist before logic.SetUpView is called.
		/// </summary>
		protected virtual void SetUpLogic()
		{
			// Copied once here. Later changes to the game view's rect are not seen by IsOnScreen.
			screenRect = JaltatoRetroGame.current.view.screenRect;

			// Destroy removes these same four handlers, so any handler added here must also be
			// removed there.
			logic.OnComponentAdd += hComponentAdded;
			logic.OnComponentRemove += hComponentRemoved;
			logic.OnDestroy += hLogicDestroyed;
			logic.OnPointsUp += hShowPoints;

			// Must return a live GameObject. The next line dereferences it.
			_shipGameObject = GetPrefab(logic.shipDef.PrefabName);
			// Removes the "(Clone)" suffix Unity adds to instantiated objects, so the object's
			// name matches the prefab name.
			_shipGameObject.name = _shipGameObject.name.Replace("(Clone)", string.Empty);

			// Collects every renderer under the ship for hideShip and showShip.
			GameObjectFactory.getRenderersRecursive(_shipGameObject, shipRenderers);

			myTransform = _shipGameObject.transform;
			
			//
			// SHIP BEHAVIOUR MOVER
			// add the shipscript mover
			//
			if (JaltatoRetroGame.current.logic.StateManager.Current is JaltatoRetroLogicState_Game)
			{
				// Only during the game state is the ship parented under the scene container and
				// given a mover script. In other states it has neither.
				myTransform.parent = GameSceneView.container;

				// The mover class is resolved by name from the ship definition. An unresolved name
				// is skipped and leaves the ship without a mover.
				Type type = ReflectionUtils.GetTypeUsingAssembly(logic.shipDef.MoverScript.ClassName, this);

				if (type != null)
				{
					ShipScript script = _shipGameObject.AddComponent(type) as ShipScript;
					// Set through GetComponent, so mover is non-null only when the GameObject now
					// carries a CPUMover.
					mover = _shipGameObject.GetComponent<CPUMover>();

					if (script != null)
					{
						script.shipView = this;
					}
				}
			}


			// The shooter follows the same name-to-type path as the mover but does not depend on
			// the game state.
			if (_canUseWeapon)
			{
				//
				// SHIP BEHAVIOUR SHOOTER
				// add the shipscript shooter
				//
				Type type = ReflectionUtils.GetTypeUsingAssembly(logic.shipDef.ShooterScript.ClassName, this);
				// As with the mover, the shooter script is added only when its class name
				// resolves to a type.
				if (type != null)
				{
					ShipScript script = _shipGameObject.AddComponent(type) as ShipScript;

					if (script != null)
					{
						script.shipView = this;
					}
				}
			}

			// Lets the collider script reach back to this view as its ICollidable.
			ColliderScript collisionScript = _shipGameObject.AddComponent<ColliderScript>();
			collisionScript.collidable = this;

			// add the mimiMapViewerScript
			MiniMapViewerScript miniMap = _shipGameObject.AddComponent<MiniMapViewerScript>();
			miniMap.shipView = this;

			// Starts the entry animation named by the ship definition.
			FadeIn();

			// CREATE HPBAR
			if (logic.shipDef.HpBar)
			{
				_healthBar = new HUDHpBar_GenericShip(logic);
			}

			// Runs after all scripts and the health bar are attached, so the logic sees a fully
			// built view.
			logic.SetUpView(this);

			// Only enemy views get ShipUpdaterScript.
			if (this is EnemyViewShip)
			{
				ShipScript script = _shipGameObject.AddComponent<ShipUpdaterScript>();
				(script as ShipScript).shipView = this;
			}

			// Wakes the rigidbody when there is one. Ships without a Rigidbody are skipped.
			if (_shipGameObject.GetComponent<Rigidbody>() != null)
			{
				_shipGameObject.rigidbody.WakeUp();
			}
			// Cached so Update can switch it for ghost mode.
			collider = shipGameObject.GetComponent<Collider>();
		}

		/// <summary>
		/// Subclass hook that runs from the constructor before any logic is assigned. The base does
		/// nothing.
		/// </summary>
		public virtual void Initialize()
		{
		}

		#region UPDATE

		/// <summary>
		/// elapsed advances before the null check, so the timer keeps running even after the
		/// GameObject is gone.
		/// </summary>
		public virtual void Update()
		{
			// handle high level of detail
			if (MobileDetailController.instance().isMobile)
			{
				// Mobile example: with the timer option at 0.2 and a 60 fps frame time of about
				// 0.0167, elapsed first exceeds 0.2 on frame 13, so the screen position refreshes
				// about every 13 frames.
				this.elapsed += Time.deltaTime;
			}
			else
			{
				// Large value that makes the refresh condition below pass on every desktop frame.
				this.elapsed = 1000;
			}

			// A destroyed ship still gets Update calls but does nothing beyond the timer.
			if (shipGameObject == null)
			{
				return;
			}

			// Ghost mode disables the collider and leaving it re-enables it. Each branch writes
			// only when the state differs.
			if (logic.ghostMode && collider != null && collider.enabled)
			{
				collider.enabled = false;
			}
			if (!logic.ghostMode && collider != null && !collider.enabled)
			{
				collider.enabled = true;
			}

			// do we need to recalculate our screen position?
			if (this.elapsed > GameOptions.Self.timer_ShipPos2DCalculation)
			{
				// Samples the world position and screen position together, so the explosion
				// position and the on-screen test come from the same moment.
				_lastPos3D = myTransform.position;
				pos2D = Camera.main.WorldToScreenPoint(myTransform.position);
				// Contains tests x and y only. The z depth returned by WorldToScreenPoint is
				// ignored.
				_isOnScreen = screenRect.Contains(pos2D);
				this.elapsed = 0;
			}

			if (_healthBar != null)
			{
				_healthBar.Update();
			}

			

			// Counted only when the method reaches here, which feeds the three-update grace in
			// OnCollisionEnter.
			_collisionTime++;
		}

		#endregion

		#region END SHIPVIEW POINTS

		/// <summary>
		/// Returns the cached value, which can be stale by up to one refresh interval.
		/// </summary>
		public virtual bool IsOnScreen()
		{
			return _isOnScreen;
		}

		#endregion

		#region DESTROY

		/// <summary>
		/// Treated as a non-win destruction, so ShipDeath may play explosion effects.
		/// </summary>
		public virtual void Destroy()
		{
			Destroy(false);
		}

		/// <summary>
		/// Order: subclass cleanup, stop the weapon and shield views, death effects, health bar,
		/// unsubscribe, then destroy the GameObject last so the earlier steps can still use it.
		/// </summary>
		public virtual void Destroy(bool win)
		{
			PostDestroyActions();

			foreach (WeaponView weapon in _weapons)
			{
				ApplicationManager.Stop(weapon);
			}

			foreach (ShieldView shield in _shields)
			{
				ApplicationManager.Stop(shield);
			}

			// An enemy destroyed while its health is still above zero skips ShipDeath, so it gets
			// no explosion and no kill statistic.
			if (logic.health <= 0 || this is PlayerViewShip) // if is a player ship i don't have the health set yet
			{
				ShipDeath(win);
			}

			if (_healthBar != null)
			{
				_healthBar.Destroy();
				_healthBar = null;
			}

			logic.OnComponentAdd -= hComponentAdded;
			logic.OnComponentRemove -= hComponentRemoved;
			logic.OnDestroy -= hLogicDestroyed;
			logic.OnPointsUp -= hShowPoints;

			// The weapon and shield lists are not emptied here. The views were only stopped.
			GameObject.Destroy(_shipGameObject);
		}

		/// <summary>
		/// Called first by Destroy. The base only releases the health bar, and overrides can add
		/// more cleanup.
		/// </summary>
		public virtual void PostDestroyActions()
		{
			if (_healthBar != null)
			{
				_healthBar.Destroy();
				_healthBar = null;
			}
		}

		#endregion

		#region WEAPONRY

		/// <summary>
		/// Ghost ships do not fire.
		/// </summary>
		public virtual void FireUpdate()
		{
			if (logic.ghostMode)
			{
				return;
			}

			// Any exception thrown by a weapon is logged as a warning. The rest of the weapons
			// skip firing for this call.
			try
			{
				for (int i = 0; i < _weapons.Count; i++)
				{
					WeaponView weapon = _weapons[i];
					// Bomb weapons are skipped here and never fire from this loop.
					if (weapon.IsBomb())
					{
						continue;
					}

					weapon.FireUpdate();
				}
			}
			catch (Exception e)
			{
				Trace.LogWarning("EXCEPTION: weapon removed in fire cycle: " + e);
			}
		}

		/// <summary>
		/// Requires a positive BombNumber attribute. This method does not decrement it.
		/// </summary>
		public virtual void Bomb()
		{
			if (logic.attributes.GetAttribute("BombNumber").floatValue > 0)
			{
				Animation animPool = _shipGameObject.GetComponentInChildren<Animation>();

				if (animPool != null)
				{
					animPool.Play("special_scream");
				}

				// The bomb weapon is added only when no weapon view already has the definition
				// name shipDef.BombWeapon.
				bool found = false;
				foreach (WeaponView bombView in _weapons)
				{
					if (bombView.logic.def.name == logic.shipDef.BombWeapon)
					{
						found = true;
						break;
					}
				}

				// The weapon is added to the logic, not here. In this class, views join _weapons
				// only in hComponentAdded.
				if (!found)
				{
					new WeaponLogic_Base(logic.shipDef.BombWeapon).AddToShip(logic);
				}
			}
		}

		#endregion

		/// <summary>
		/// Only stores the direction. Movers read it through horizontalDirection.
		/// </summary>
		public virtual void ChangeDirection(int dir)
		{
			_horizontalDirection = dir;
		}

		/// <summary>
		/// Base returns null. SetUpLogic requires an override that returns the ship's GameObject.
		/// </summary>
		protected virtual GameObject GetPrefab(string shipPrefabName)
		{
			return null;
		}

		protected virtual void ShipDeath()
		{
			ShipDeath(false);
		}

		/// <summary>
		/// win suppresses the explosion sound and graphic but still releases the health bar and
		/// records statistics.
		/// </summary>
		protected virtual void ShipDeath(bool win)
		{			
			if (!win && !string.IsNullOrEmpty(logic.shipDef.ExplosionSfx))
			{
				JaltatoRetroAudio.Self.PlaySound(logic.shipDef.ExplosionSfx);
			}

			if (!win && !string.IsNullOrEmpty(logic.shipDef.ExplosionGfx))
			{
				AddExplosionPrefab(logic.shipDef.ExplosionGfx);
			}

			if (_healthBar != null)
			{
				_healthBar.Destroy();
				_healthBar = null;
			}

			//
			// ACHIVEMENT SPECIALI
			//

			if (this is PlayerViewShip  && !JaltatoRetroGame.destroying && (LevelLogic.current == null || !LevelLogic.current.exitFromLevel))
			{
				// -1 means there is no current level, and it disables all three time checks.
				float levelTime = -1f;
				if (LevelLogic.current != null)
				{
					levelTime = LevelLogic.current.timeLine.time;
				}				

				// The thresholds nest. A player death at level time 12 reports the first two
				// achievements, at 4 all three, and at 40 none.
				if (levelTime != -1 && levelTime <= 30f)
				{
					SteamAchievementsManager.ReportAchievement("Facepalm_L1");
				}

				if (levelTime != -1 && levelTime <= 15f)
				{
					SteamAchievementsManager.ReportAchievement("Facepalm_L2");
				}

				if (levelTime != -1 && levelTime <= 5f)
				{
					SteamAchievementsManager.ReportAchievement("Facepalm_L3");
				}
			}

			// A player death clears the game's destroying flag, after the achievement check above
			// has already read it.
			if (this is PlayerViewShip && JaltatoRetroGame.destroying)
			{
				JaltatoRetroGame.destroying = false;
			}
			

			if (this is EnemyViewShip)
			{
				//
				// ACHIVEMENT
				//
				switch (_lastCollision)
				{
					// Exactly one of these kill-type stats is added, chosen by the last recorded
					// hit, and then the total PlayerKills is added as well.
					case COLLIDERTYPE.BULLET:
						JaltatoRetroStats.Self.LevelStatAdd("PlayerBulletsKills", 1);
						break;
					case COLLIDERTYPE.BOMB:
						JaltatoRetroStats.Self.LevelStatAdd("PlayerBombsKills", 1);
						break;
					case COLLIDERTYPE.SHIP:
						JaltatoRetroStats.Self.LevelStatAdd("PlayerBodyKills", 1);
						break;
				}
				JaltatoRetroStats.Self.LevelStatAdd("PlayerKills", 1);
			}
			
		}

		#region COMPONENTRELOAD

		/// <summary>
		/// Builds the view that mirrors a weapon or shield component just added to the logic. Other
		/// component types are ignored.
		/// </summary>
		public void hComponentAdded(IShipLogicComponent component)
		{
			if (component is WeaponLogic_Base)
			{
				WeaponDef def = ((WeaponLogic_Base)component).def;

				string viewClassName = def.viewClassName;
				// The view class is found by naming convention: JaltatoRetro.WeaponView_ followed by
				// the def's viewClassName. The same pattern with ShieldView_ is used below.
				string className = "JaltatoRetro.WeaponView_" + viewClassName;

				Type type = ReflectionUtils.GetTypeUsingAssembly(className, this);

				// Needs a parameterless constructor on the resolved type.
				WeaponView view = System.Activator.CreateInstance(type) as WeaponView;

				view.logic = component as WeaponLogic_Base;
				view.def = def;
				view.owner = this;
				// Initialize runs after logic, def and owner are set, so the view can use them.
				view.Initialize();
 
				_weapons.Add(view);
			}

			if (component is ShieldLogic_Base)
			{
				ShieldDef def = ((ShieldLogic_Base)component).def;

				string viewClassName = def.viewClassName;
				string className = "JaltatoRetro.ShieldView_" + viewClassName;

				Type type = ReflectionUtils.GetTypeUsingAssembly(className, this);

				ShieldView view = System.Activator.CreateInstance(type) as ShieldView;

				view.logic = component as ShieldLogic_Base;
				view.def = def;
				view.owner = this;
				view.Initialize();

				_shields.Add(view);

			}
		}

		/// <summary>
		/// Weapon views are matched by their logic reference. Shield views are matched by view
		/// class, so with two shields of the same class the first one in the list is removed.
		/// </summary>
		public void hComponentRemoved(IShipLogicComponent component)
		{
			if (component is WeaponLogic_Base)
			{
				// Views are removed from the list before being stopped, so FireUpdate no longer
				// sees them.
				WeaponView removedWeapon = null;

				foreach (WeaponView view in _weapons)
				{
					if (view.logic == component)
					{
						removedWeapon = view;
						break;
					}
				}

				if (removedWeapon != null)
				{
					_weapons.Remove(removedWeapon);
					ApplicationManager.Stop(removedWeapon);
				}
			}

			if (component is ShieldLogic_Base)
			{
				string viewClassName = ((ShieldLogic_Base)component).def.viewClassName;
				string className = "JaltatoRetro.ShieldView_" + viewClassName;

				Type type = ReflectionUtils.GetTypeUsingAssembly(className, this);

				ShieldView removedShield = null;

				foreach (ShieldView view in _shields)
				{
					// Compares the exact runtime type, so a subclass of the resolved shield view
					// does not match.
					if (view.GetType() == type)
					{
						removedShield = view;
						break;
					}
				}

				if (removedShield != null)
				{
					_shields.Remove(removedShield);
					ApplicationManager.Stop(removedShield);
				}
			}
		}

		/// <summary>
		/// Handler for the logic's OnDestroy. It tells this view's own subscribers first, then
		/// tears the view down.
		/// </summary>
		public void hLogicDestroyed()
		{
			if (OnDestroy != null)
			{
				OnDestroy(this);
			}

			Destroy();
		}

		/// <summary>
		/// The flag is set before the out animation starts, so code that checks it sees the fade as
		/// already begun.
		/// </summary>
		public virtual void FadeOut()
		{
			fadedOut = true;
			InOutScript.CreateFromDef(this, logic.shipDef.OutAnimation);
		}

		/// <summary>
		/// Called from SetUpLogic once the GameObject and its scripts exist.
		/// </summary>
		public virtual void FadeIn()
		{
			InOutScript.CreateFromDef(this, logic.shipDef.InAnimation);
		}

		#endregion

		#region COLLISIONS

		/// <summary>
		/// Handles collisions with a plain Collider rather than an ICollidable. Objects tagged
		/// "Logic" are ignored.
		/// </summary>
		public virtual void OnCollisionEnterGenericCollider(Collider otherCollider)
		{
			if (otherCollider.gameObject.tag == "Logic")
			{
				return;
			}

			if (this is EnemyViewShip)
			{
				OnCollisionEnterGenericColliderEnemy(otherCollider);

				// Enemies take the 500 health penalty only when their definition sets
				// CollideWithBG. Every other ship always takes it.
				if (logic.shipDef.CollideWithBG)
				{
					logic.attributes.GetAttribute("Health").floatValue -= 500;
				}
			}
			else
			{
				logic.attributes.GetAttribute("Health").floatValue -= 500;
				return;
			}
		}

		/// <summary>
		/// Pushes an enemy away from a plain collider. When a raycast finds the surface, it
		/// reflects the enemy's current heading off it instead.
		/// </summary>
		public virtual void OnCollisionEnterGenericColliderEnemy(Collider otherCollider)
		{
			if (otherCollider.gameObject.tag == "Logic")
			{
				return;
			}

			// Objects on layer 2 are ignored as well.
			if (otherCollider.gameObject.layer == 2)
			{
				return;
			}

			// Unit vector from the other object to this ship, flattened afterwards. When the two
			// differ in height, the flattened vector is shorter than 1.
			Vector3 pushVector = -(otherCollider.gameObject.transform.position - myTransform.position).normalized;
			pushVector.y = 0;

			// Casts from the ship toward the other object, up to 10 units.
			Ray ray = new Ray(myTransform.position, -pushVector);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 10f))
			{
				pushVector = hit.normal;

				// With no mover, the method returns before the 5-point health loss and before any
				// push.
				IMover mover = GetCurrentMover();
				if (mover == null)
				{
					return;
				}
				Vector2 speed = mover.SpeedVector;
				Vector3 speed3D = new Vector3(speed.x, 0, speed.y).normalized;

				// Mirror reflection r = d - 2(d·n)n. For heading d=(1,0,0) against normal
				// n=(-1,0,0), d·n=-1, so r=(-1,0,0), straight back. A zero speed normalizes to
				// zero and gives no push.
				Vector3 reflectv = -2 * Vector3.Dot(speed3D, hit.normal) * hit.normal + speed3D;

				pushVector = reflectv.normalized;

				logic.attributes.GetAttribute("Health").floatValue -= 5;
			}

			// When the raycast misses, the flattened push-away vector from above is used.
			IMover mover2 = GetCurrentMover();

			if (mover2 == null)
			{
				return;
			}
			mover2.ExtraForce(new Vector3(pushVector.x, 0, pushVector.z) * 1f);
		}

		/// <summary>
		/// Entry point for contacts with other ICollidables on this ship's enemy side. The branches
		/// are not exclusive, and each matching type runs.
		/// </summary>
		public virtual void OnCollisionEnter(ICollidable otherCollidable)
		{
			// Startup grace period counted by Update.
			if (_collisionTime < 3)
			{
				return;
			}

			if (otherCollidable is Bullet)
			{
				hCollisionEnterWithBullet((Bullet)otherCollidable);
			}

			// Only the player picks up power-ups.
			if (this is PlayerViewShip && otherCollidable is PowerUpView)
			{
				hCollisionEnterWithPowerUp((PowerUpView)otherCollidable);
			}

			if (otherCollidable is GenericViewShip) // collide with ship (player or enemy)
			{
				hCollisionEnterWithShip((GenericViewShip)otherCollidable);
			}
		}

		/// <summary>
		/// Same-side contacts. Unlike OnCollisionEnter, there is no startup grace check here.
		/// </summary>
		public virtual void OnCollisionEnterFriend(ICollidable otherCollidable)
		{
			if (otherCollidable is Bullet)
			{
				hCollisionEnterWithBulletFriend((Bullet)otherCollidable);
			}

			if (otherCollidable is GenericViewShip) // collide with ship (player or enemy)
			{
				hCollisionEnterWithShipFriend((GenericViewShip)otherCollidable);
			}
		}

		/// <summary>
		/// Ongoing contacts. Ships and bullets are handled independently.
		/// </summary>
		public virtual void OnCollisionStay(ICollidable otherCollidable)
		{
			if (otherCollidable is GenericViewShip)
			{
				hCollisionStayWithShip((GenericViewShip)otherCollidable);
			}

			if (otherCollidable is Bullet)
			{
				hCollisionStayWithBullet((Bullet)otherCollidable);
			}
		}

		public virtual void OnCollisionStayFriend(ICollidable otherCollidable)
		{
			if (otherCollidable is GenericViewShip)
			{
				hCollisionStayWithShipFriend((GenericViewShip)otherCollidable);
			}
		}

		/// <summary>
		/// Empty hook for subclasses.
		/// </summary>
		public virtual void OnCollisionExit(ICollidable otherCollidable)
		{

		}

		//
		// PRIVATE METHODS FOR COLLISIONS MANAGEMENT
		//

		protected virtual void hCollisionEnterWithBullet(Bullet otherCollidableBullet)
		{
			// The enter-hit uses the different-tag modifier group, awards points and decides the
			// bullet's fate. HitNumber still increases when the shared handler returned early, for
			// example in ghost mode.
			hGenericCollisionWithBullet(otherCollidableBullet, AttributeModifierDef.COLLISIONENTER_VS_DIFFERENT_TAG, true, false);
			logic.attributes.GetAttribute("HitNumber").floatValue++;

			// Any isBomb value other than the exact string "false" counts as a bomb hit.
			if (otherCollidableBullet.owner.def.isBomb == "false")
			{
				_lastCollision = COLLIDERTYPE.BULLET;
			}
			else
			{
				_lastCollision = COLLIDERTYPE.BOMB;
			}

			if (this is PlayerViewShip)
			{
				JaltatoRetroStats.Self.LevelStatAdd("PlayerHitsCount", 1);
				JaltatoRetroStats.Self.LevelStatAdd("PlayerHitsCount", 1);
			}
		}

		/// <summary>
		/// Same-side bullets never hurt the ship that fired them.
		/// </summary>
		protected virtual void hCollisionEnterWithBulletFriend(Bullet otherCollidableBullet)
		{
			// Compares object references, so another ship of the same type can still be hit.
			if (otherCollidableBullet.owner.myShip == this)
			{
				return;
			}

			hGenericCollisionWithBullet(otherCollidableBullet, AttributeModifierDef.COLLISIONENTER_VS_FRIENDLY_TAG, false, false);
		}

		/// <summary>
		/// Stay contacts apply the stay modifier group only. There are no points, and the bullet is
		/// neither destroyed nor notified.
		/// </summary>
		protected virtual void hCollisionStayWithBullet(Bullet otherCollidableBullet)
		{
			hGenericCollisionWithBullet(otherCollidableBullet, AttributeModifierDef.COLLISIONSTAY_VS_DIFFERENT_TAG, false, true);
		}

		/// <summary>
		/// Shared bullet-hit path. After the guards it applies the bullet's modifier group,
		/// optionally awards points, settles the bullet on enter, notifies shields, and plays the
		/// hit sound and effects.
		/// </summary>
		protected void hGenericCollisionWithBullet(Bullet otherCollidableBullet, string attributeGroupID, bool addHitPoint, bool fromOnStay)
		{
			if (logic.ghostMode)
			{
				return;
			}

			// The bullet can exclude this ship itself.
			if (otherCollidableBullet.IgnoreShipCollisionCheck(this))
			{
				return;
			}

			// Friendly ships ignore player and friendly bullets, and the player ignores friendly
			// bullets.
			if (this is FriendlyViewShip && otherCollidableBullet.owner.myShip is PlayerViewShip
				||
				this is FriendlyViewShip && otherCollidableBullet.owner.myShip is FriendlyViewShip
				||
				this is PlayerViewShip && otherCollidableBullet.owner.myShip is FriendlyViewShip)
			{
				return;
			}

			// modifiers on the logic
			AddAttributeModifier(otherCollidableBullet.myDef.GetAttributeModifiersGroupByID(attributeGroupID));

			// Only the enemy-side enter path passes true.
			if (addHitPoint)
			{
				AddPointsOnHitToBulletWeaponOwner(otherCollidableBullet);
			}

			// Unpierceable ships destroy the bullet unless it is a Bullet_DartSpecial. Other ships
			// let the bullet decide through CollidedWithShip.
			if (!fromOnStay)
			{
				if (logic.shipDef.Unpierceable)
				{
					if (!(otherCollidableBullet is Bullet_DartSpecial))
					{
						otherCollidableBullet.DestroyBullet();
					}
				}
				else
				{
					otherCollidableBullet.CollidedWithShip();
				}
			}

			// add hits to shields
			foreach (ShieldView shield in _shields)
			{
				// Every shield view is told about the bullet, whatever else happened above.
				shield.CollisionWithBullet(otherCollidableBullet);
			}

			// The sound is positional and needs a live transform.
			if (!string.IsNullOrEmpty(logic.shipDef.HitSfx) && myTransform != null)
			{
				JaltatoRetroAudio.Self.PlaySound(logic.shipDef.HitSfx, myTransform.position);
			}

			if (!string.IsNullOrEmpty(logic.shipDef.HitGfx))
			{
				AddHitPrefab(logic.shipDef.HitGfx, otherCollidableBullet.bulletGameObject);
			}

			// Both the ship's and the bullet's hit effects spawn at the bullet, facing this ship.
			if (!string.IsNullOrEmpty(otherCollidableBullet.myDef.HitGfx))
			{
				AddHitPrefab(otherCollidableBullet.myDef.HitGfx, otherCollidableBullet.bulletGameObject);
			}
		}

		/// <summary>
		/// Applies the whole definition through AddPowerUp, then counts the pickup.
		/// </summary>
		protected virtual void hCollisionEnterWithPowerUp(PowerUpView otherCollidablePowerUp)
		{
			AddPowerUp(otherCollidablePowerUp.logic.def);
		// Power-ups without destroyOnHit stay active after being picked up.
		if (otherCollidablePowerUp.logic.def.destroyOnHit)
			{
				ApplicationManager.Stop(otherCollidablePowerUp.logic);
			}

			JaltatoRetroStats.Self.LevelStatAdd("PlayerPowerUPsPicked", 1);
		}

		/// <summary>
		/// Modifiers come from the other ship's definition and are applied to this ship.
		/// BounceOnCollision pushes both ships' movers.
		/// </summary>
		protected virtual void hCollisionEnterWithShip(GenericViewShip otherCollidableShip)
		{
			// A ghost on either side cancels the whole contact.
			if (logic.ghostMode || otherCollidableShip.logic.ghostMode)
			{
				return;
			}
			if (this is FriendlyViewShip && otherCollidableShip is FriendlyViewShip
				||
				this is PlayerViewShip && otherCollidableShip is FriendlyViewShip
				||
				this is FriendlyViewShip && otherCollidableShip is PlayerViewShip)
			{
				return;
			}
			// modifiers on the logic
			AddAttributeModifier(otherCollidableShip.logic.shipDef.GetAttributeModifiersGroupByID(AttributeModifierDef.COLLISIONENTER_VS_DIFFERENT_TAG));

			// Only this enemy-side enter path counts a hit for ship contacts.
			logic.attributes.GetAttribute("HitNumber").floatValue++;

			// Passes 1 as mul.
			BounceOnCollision(otherCollidableShip, 1f);

			// Each ship's hit effect appears at the other ship.
			if (!string.IsNullOrEmpty(logic.shipDef.HitGfx))
			{
				AddHitPrefab(logic.shipDef.HitGfx, otherCollidableShip.shipGameObject);
			}

			if (!string.IsNullOrEmpty(otherCollidableShip.logic.shipDef.HitGfx))
			{
				AddHitPrefab(otherCollidableShip.logic.shipDef.HitGfx, shipGameObject);
			}

			// Lets ShipDeath record a body kill if this ship dies next.
			_lastCollision = GenericViewShip.COLLIDERTYPE.SHIP;

			if (otherCollidableShip is PlayerViewShip)
			{
				JaltatoRetroStats.Self.LevelStatAdd("PlayerBodyHits", 1);
			}
		}

		/// <summary>
		/// Same-side ship contact. It uses the friendly modifier group, has no ghost check and does
		/// not count a hit.
		/// </summary>
		protected virtual void hCollisionEnterWithShipFriend(GenericViewShip otherCollidableShip)
		{
			if (this is FriendlyViewShip && otherCollidableShip is FriendlyViewShip
				||
				this is PlayerViewShip && otherCollidableShip is FriendlyViewShip
				||
				this is FriendlyViewShip && otherCollidableShip is PlayerViewShip)
			{
				return;
			}
			// modifiers on the logic
			AddAttributeModifier(otherCollidableShip.logic.shipDef.GetAttributeModifiersGroupByID(AttributeModifierDef.COLLISIONENTER_VS_FRIENDLY_TAG));

			// Passes 0.5 as mul.
			BounceOnCollision(otherCollidableShip, 0.5f);

			if (!string.IsNullOrEmpty(logic.shipDef.HitGfx))
			{
				AddHitPrefab(logic.shipDef.HitGfx, otherCollidableShip.shipGameObject);
			}

			if (!string.IsNullOrEmpty(otherCollidableShip.logic.shipDef.HitGfx))
			{
				AddHitPrefab(otherCollidableShip.logic.shipDef.HitGfx, shipGameObject);
			}
		}

		/// <summary>
		/// Runs on every stay contact, so the stay modifier group is added again each time it is
		/// reported.
		/// </summary>
		protected virtual void hCollisionStayWithShip(GenericViewShip otherCollidableShip)
		{
			if (logic.ghostMode || otherCollidableShip.logic.ghostMode)
			{
				return;
			}

			if (this is FriendlyViewShip && otherCollidableShip is FriendlyViewShip
				||
				this is PlayerViewShip && otherCollidableShip is FriendlyViewShip
				||
				this is FriendlyViewShip && otherCollidableShip is PlayerViewShip)
			{
				return;
			}
			// modifiers on the logic
			AddAttributeModifier(otherCollidableShip.logic.shipDef.GetAttributeModifiersGroupByID(AttributeModifierDef.COLLISIONSTAY_VS_DIFFERENT_TAG));

			BounceOnCollision(otherCollidableShip, 1f);
		}

		/// <summary>
		/// Same-side stay contact. It has no ghost check.
		/// </summary>
		protected virtual void hCollisionStayWithShipFriend(GenericViewShip otherCollidableShip)
		{
			if (this is FriendlyViewShip && otherCollidableShip is FriendlyViewShip
				||
				this is PlayerViewShip && otherCollidableShip is FriendlyViewShip
				||
				this is FriendlyViewShip && otherCollidableShip is PlayerViewShip)
			{
				return;
			}

			// modifiers on the logic
			AddAttributeModifier(otherCollidableShip.logic.shipDef.GetAttributeModifiersGroupByID(AttributeModifierDef.COLLISIONSTAY_VS_FRIENDLY_TAG));

			BounceOnCollision(otherCollidableShip, 1f);
		}

		//
		// ADD
		//
		protected void AddPointsOnHitToBulletWeaponOwner(Bullet otherCollidableBullet)
		{
			// Points come from the weapon that fired the bullet. The owner ship decides only
			// whether they are awarded.
			WeaponLogic_Base weaponLogic = otherCollidableBullet.owner.logic;
			GenericLogicShip ownerLogic = otherCollidableBullet.owner.myShip.logic;

			// The PointsOnHit attribute is read from the weapon that made this hit.
			pointsOnHit = weaponLogic.attributes.GetAttribute("PointsOnHit");

			// Awarded only when the shooter's logic is a PlayerLogicShip and this ship's
			// definition allows it. Example: PointsOnHit 10 adds 10 to Points and 10 to
			// LifeUpCharge.
			if (!logic.shipDef.DontAddPointsOnHit && ownerLogic is PlayerLogicShip)
			{
				// Looked up once per view. If Points is missing, ownerShipPoints stays null and
				// the lookup is retried on the next hit.
				if (ownerShipPoints == null)
				{
					ownerShipPoints = JaltatoRetroStats.Self.GetLevelStat("Points");
					lifeUpCharge = JaltatoRetroStats.Self.GetLevelStat("LifeUpCharge");
				}

				if (ownerShipPoints != null)
				{
					ownerShipPoints.floatValue += pointsOnHit.floatValue;

					// Survival levels add points but no life-up charge.
					if (!LevelLogic.current.levelDef.Survival)
					{
						lifeUpCharge.floatValue += pointsOnHit.floatValue;
					}
				}
			}

			// Charging the player's bomb happens for any hit on an enemy, whoever fired.
			if (logic is EnemyLogicShip && !logic.shipDef.DontChargeBombOnHit)
			{
				((EnemyLogicShip)logic).AddBombChargeToPlayer(pointsOnHit.floatValue);
			}
		}

		/// <summary>
		/// A null group is a no-op. Each modifier definition becomes a new modifier added to this
		/// ship's logic.
		/// </summary>
		protected void AddAttributeModifier(AttributeModifierGroupDef attributesModifiers)
		{
			if (attributesModifiers == null)
			{
				return;
			}

			// A new modifier object is created per definition on every call, so repeated contacts
			// add repeated modifiers.
			foreach (AttributeModifierDef modifierDef in attributesModifiers.attributeModifierList)
			{
				new AttributeModifier_Base(modifierDef).AddToShip(logic);
			}
		}

		/// <summary>
		/// Adds each referenced weapon to the logic. The views follow through hComponentAdded.
		/// </summary>
		protected void AddWeaponModifier(WeaponDefRef[] weapons)
		{
			if (weapons == null)
			{
				return;
			}

			foreach (WeaponDefRef weapon in weapons)
			{
				new WeaponLogic_Base(weapon.weaponDefFileName).AddToShip(logic);
			}
		}

		/// <summary>
		/// Adds each referenced shield to the logic, the same way as weapons.
		/// </summary>
		protected void AddShieldModifier(ShieldDefRef[] shields)
		{
			if (shields == null)
			{
				return;
			}

			foreach (ShieldDefRef shield in shields)
			{
				new ShieldLogic_Base(shield.shieldDefFileName).AddToShip(logic);
			}
		}

		/// <summary>
		/// Counts shield views, which exist only after hComponentAdded has run.
		/// </summary>
		public bool HasShields()
		{
			if (_shields == null)
			{
				return false;
			}
			return _shields.Count > 0;
		}

		/// <summary>
		/// Applies a power-up definition: trail ships, attribute modifiers, weapons, shields and
		/// ramps, then the effects, message and sound.
		/// </summary>
		public void AddPowerUp(PowerUpDef powerUpDef)
		{
			// Comma-separated ship IDs with empty entries dropped, so "a,,b" spawns two ships.
			if (powerUpDef.SpawnShips != null && powerUpDef.SpawnShips != string.Empty)
			{
				// New ships always join the current player ship's trail, whichever ship picked up
				// the power-up.
				string[] shipsIDs = powerUpDef.SpawnShips.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

				foreach (string shipID in shipsIDs)
				{					
					GenericViewShip newShip = PlayerViewShip.current.addShipToTrail(shipID);
					// The integer overload of Random.Range excludes the maximum, so the x and z
					// offsets are whole numbers from -10 to 9, and y is always 10 below the
					// player.
					newShip.myTransform.position = PlayerViewShip.current.myTransform.position + new Vector3(UnityEngine.Random.Range(-10, 10), -10, UnityEngine.Random.Range(-10, 10));

				}
			}

			// Uses the enter-vs-different-tag group from the power-up definition.
			AddAttributeModifier(powerUpDef.GetAttributeModifiersGroupByID(AttributeModifierDef.COLLISIONENTER_VS_DIFFERENT_TAG));
			AddWeaponModifier(powerUpDef.weaponRefs);
			AddShieldModifier(powerUpDef.shieldRefs);
			AddPowerUpRamp(powerUpDef.ramps);

			if (!string.IsNullOrEmpty(powerUpDef.PickGfx))
			{
				AddHitPrefab(powerUpDef.PickGfx, shipGameObject);
			}

			if (!string.IsNullOrEmpty(powerUpDef.Message) && shipGameObject != null)
			{
				PowerUpMessageScript.Create(Localization.Self.Get(powerUpDef.Message), 32f, 2f, this);
			}

			// A pickup sound plays only for power-ups without ramps, falling back to "powerup_gen"
			// when none is named.
			if (powerUpDef.ramps == null)
			{
				string pickSfx = powerUpDef.PickSfx;
				if (pickSfx == null || pickSfx == string.Empty)
				{
					pickSfx = "powerup_gen";
				}
				JaltatoRetroAudio.Self.PlaySound(pickSfx);
			}
		}

		/// <summary>
		/// Applies at most one ramp: the first entry whose ShipID equals this ship's definition ID
		/// or "*". A "*" entry listed before a specific one therefore wins.
		/// </summary>
		protected void AddPowerUpRamp(PowerUpRampDef[] powerupRamps)
		{
			if (powerupRamps == null)
			{
				return;
			}

			PowerUpRamp_Base ramp = logic.powerUpRamp;

			string shipid = logic.Def.ID;

			foreach (PowerUpRampDef r in powerupRamps)
			{
				if (r.ShipID == shipid || r.ShipID == "*")
				{
					ramp.AddRamp(r);
					break;
				}
			}
		}

		/// <summary>
		/// Handler for the logic's OnPointsUp. It spawns a rising text showing the points.
		/// </summary>
		public void hShowPoints(IGenericLogicShip logicShip, float deltaPoint, float mulPoint)
		{
			if (shipGameObject == null)
			{
				return;
			}
			// Truncates toward zero. For example, 25 × 1.5 shows "37".
			string text = string.Empty + (int)(deltaPoint * mulPoint);

			TextMesh textMesh = ResourcesManager.Self.LoadCommonPrefab("TextMovingUp").GetComponent<TextMesh>();
			
			textMesh.text = text;
			// Grows each axis by mul/10, then scales by 0.45. From scale 1 with mul 2 this gives
			// 1.2, then 0.54.
			textMesh.transform.localScale += Vector3.one / 10f * mulPoint;
			textMesh.transform.localScale *= 0.45f;
			textMesh.transform.position = myTransform.position;
		}

		#endregion

		#region SCRIPTS

		/// <summary>
		/// Script entry point. All the string arguments in this region go through float.Parse,
		/// which throws on non-numeric text.
		/// </summary>
		public void SetPosition(string chunkID, string offsetX, string offsetZ)
		{
			SetPositionWithY(chunkID, offsetX, offsetZ, "0");
		}

		public void SetPositionWithY(string chunkID, string offsetX, string offsetZ, string HY)
		{
			Vector3 chunkPosition = LevelView.current.GetChunkPositionByID(chunkID);
			// HY becomes the height. offsetX and offsetZ offset the chunk position on x and z.
			myTransform.position = chunkPosition + new Vector3(float.Parse(offsetX), float.Parse(HY), float.Parse(offsetZ));
		}

		public void MoveToChunkWithSpeed(string chunkID, string offsetX, string offsetY, string speedString)
		{
			// Uses depth "0".
			MoveToChunkWithSpeedAndY(chunkID, offsetX, offsetY, speedString, "0");
		}

		public void MoveToChunk(string chunkID, string offsetX, string offsetY)
		{
			// Passes the logic's current speed, turned to text and parsed back.
			MoveToChunkWithSpeed(chunkID, offsetX, offsetY, string.Empty + logic.speed);
		}

		/// <summary>
		/// Stops earlier scripted moves first, so only one MoveToChunkScript or move easing runs at
		/// a time.
		/// </summary>
		public void MoveToChunkWithSpeedAndY(string chunkID, string offsetX, string offsetY, string speedString, string depthVal)
		{
			// setting the movement to null
			StopAllMovements();

			MoveToChunkScript script = shipGameObject.AddComponent<MoveToChunkScript>();
			script.shipView = this;
			script.target_chunkID = chunkID;
			script.target_chunkID_offsetX = float.Parse(offsetX);
			script.target_chunkID_offsetY = float.Parse(offsetY);
			script.target_chunkID_depth = float.Parse(depthVal);
			// Keeps the pre-move speed alongside the target speed.
			script.originalSpeed = logic.speed;
			script.target_speed = float.Parse(speedString);
		}

		/// <summary>
		/// Cancels both kinds of scripted movement: the chunk-move script and the three axis
		/// easings.
		/// </summary>
		public void StopAllMovements()
		{
			GameObject.Destroy(shipGameObject.GetComponent<MoveToChunkScript>());

			// The easing fields are not cleared afterwards, so later calls may pass an already
			// removed easing.
			if (easemx != null)
			{
				EasingManager.removeEasing(easemx);
			}

			if (easemy != null)
			{
				EasingManager.removeEasing(easemy);
			}

			if (easemz != null)
			{
				EasingManager.removeEasing(easemz);
			}
		}

		//
		// ROTATION
		//
		public void SetRotation(string pitch, string yaw, string roll)
		{
			// Arguments map to Euler x, y and z in that order.
			myTransform.rotation = Quaternion.Euler(float.Parse(pitch), float.Parse(yaw), float.Parse(roll));
		}

		/// <summary>
		/// Replaces any running rotation with a RotateToScript over the given duration.
		/// </summary>
		public void RotateTo(string pitch, string yaw, string roll, string duration)
		{
			StopAllRotations();

			RotateToScript script = shipGameObject.AddComponent<RotateToScript>();
			script.shipView = this;
			script.duration = float.Parse(duration);
			// The angle strings are handed over unparsed. Only duration is parsed here.
			script.yawString = yaw;
			script.pitchString = pitch;
			script.rollString = roll;
		}

		//
		// EASING
		//
		Easing easemx;
		/// <summary>
		/// The three move easings are kept so StopAllMovements can cancel them.
		/// </summary>
		Easing easemy;
		Easing easemz;
		/// <summary>
		/// Relative move. Each axis gets its own easing that writes only that axis and reads the
		/// others from the live transform, so the three do not overwrite each other.
		/// </summary>
		public void EaseMove(string x, string y, string z, string duration)
		{
			StopAllMovements();
			
			float eX = float.Parse(x);
			float eY = float.Parse(y);
			float eZ = float.Parse(z);
			float durationF = float.Parse(duration);

			// Example: from (5,0,2), EaseMove("3","0","-2","1") eases x 5→8 and z 2→0 over 1 while
			// y stays at 0.
			Vector3 pos = shipGameObject.transform.position;

			// All three easings share the "shipViewMove" tag and the InOutQuintic curve.
			easemx = Easing.easeFloat(pos.x, pos.x + eX, durationF, EasingType.InOutQuintic, "shipViewMove").setOnEasingProgressFloat((es, val) =>
			{
				if (shipGameObject != null)
				{
					shipGameObject.transform.position = new Vector3(val, shipGameObject.transform.position.y, shipGameObject.transform.position.z);
				}
			});

			easemy = Easing.easeFloat(pos.y, pos.y + eY, durationF, EasingType.InOutQuintic, "shipViewMove").setOnEasingProgressFloat((es, val) =>
			{
				if (shipGameObject != null)
				{
					shipGameObject.transform.position = new Vector3(shipGameObject.transform.position.x, val, shipGameObject.transform.position.z);
				}
			});

			easemz = Easing.easeFloat(pos.z, pos.z + eZ, durationF, EasingType.InOutQuintic, "shipViewMove").setOnEasingProgressFloat((es, val) =>
			{
				if (shipGameObject != null)
				{
					shipGameObject.transform.position = new Vector3(shipGameObject.transform.position.x, shipGameObject.transform.position.y, val);
					
				}
			}).setOnEasingComplete(()=>{
				// MOVETO_ENDED is raised only when the z easing completes, and it is sent against
				// the logic object.
				IEventManager eventManager = ApplicationManager.Services.Get<IEventManager>() as IEventManager;

				eventManager.WriteEvent(logic, ("MOVETO_ENDED"));
			});		

		}

		/// <summary>
		/// Rotation easings, cancelled by StopAllRotations.
		/// </summary>
		Easing easex;
		Easing easey;
		Easing easez;
		/// <summary>
		/// Relative rotation on each Euler axis. The same per-axis pattern as EaseMove ends with
		/// ROTATETO_ENDED.
		/// </summary>
		public void EaseRotate(string x, string y, string z, string duration)
		{
			StopAllRotations();

			float eX = float.Parse(x);
			float eY = float.Parse(y);
			float eZ = float.Parse(z);
			float durationF = float.Parse(duration);

			// eulerAngles reports angles from 0 to 360, so a start of -30 reads as 330 and the
			// ease runs from there.
			Vector3 pos = shipGameObject.transform.rotation.eulerAngles;

			easex = Easing.easeFloat(pos.x, pos.x + eX, durationF, EasingType.InOutQuintic, "shipViewRotate").setOnEasingProgressFloat((es, val) =>
			{
				if (shipGameObject != null)
				{
					shipGameObject.transform.rotation = Quaternion.Euler(val, shipGameObject.transform.rotation.eulerAngles.y, shipGameObject.transform.rotation.eulerAngles.z);
				}
			});

			easey = Easing.easeFloat(pos.y, pos.y + eY, durationF, EasingType.InOutQuintic, "shipViewRotate").setOnEasingProgressFloat((es, val) =>
			{
				if (shipGameObject != null)
				{
					shipGameObject.transform.rotation = Quaternion.Euler(shipGameObject.transform.rotation.eulerAngles.x, val, shipGameObject.transform.rotation.eulerAngles.z);
				}
			});

			easez = Easing.easeFloat(pos.z, pos.z + eZ, durationF, EasingType.InOutQuintic, "shipViewRotate").setOnEasingProgressFloat((es, val) =>
			{
				if (shipGameObject != null)
				{
					shipGameObject.transform.rotation = Quaternion.Euler(shipGameObject.transform.rotation.eulerAngles.x, shipGameObject.transform.rotation.eulerAngles.y, val);
					
				}
			}).setOnEasingComplete(()=>{
					IEventManager eventManager = ApplicationManager.Services.Get<IEventManager>() as IEventManager;

					eventManager.WriteEvent(logic, ("ROTATETO_ENDED"));
			});	

		}

		//
		// LOOKAT
		//
		public void LookAtPlayerShip(string rotationSpeedString, string duration)
		{
			// Clears other rotations first, then turns toward the player over time.
			StopAllRotations();

			LookAtScript script = shipGameObject.AddComponent<LookAtScript>();
			script.shipView = this;
			script.duration = float.Parse(duration);
			script.rotationSpeed = float.Parse(rotationSpeedString);
			// Captures the player's GameObject as it is at call time.
			script.target_gameObject = PlayerViewShip.current.shipGameObject;
		}

		//
		// STOP
		//
		public void StopAllRotations()
		{
			// Removes both rotation scripts and any rotation easings, leaving movement untouched.
			GameObject.Destroy(shipGameObject.GetComponent<RotateToScript>());
			GameObject.Destroy(shipGameObject.GetComponent<LookAtScript>());


			if (easex != null)
			{
				EasingManager.removeEasing(easex);
			}

			if (easey != null)
			{
				EasingManager.removeEasing(easey);
			}

			if (easez != null)
			{
				EasingManager.removeEasing(easez);
			}
		}

		//
		// PREFABS
		//
		public void ReplaceWithPrefab(string Prefabs_ViewEnemyShips_SpecialStates_prefabname)
		{
			// Spawns a special-state prefab at the ship's pose under the same parent. The ship
			// itself is neither hidden nor destroyed.
			GameObject specialStatePrefab = ResourcesManager.Self.LoadViewEnemyShipPreafab(Prefabs_ViewEnemyShips_SpecialStates_prefabname);
			specialStatePrefab.transform.position = myTransform.position;
			specialStatePrefab.transform.rotation = myTransform.rotation;
			specialStatePrefab.transform.parent = myTransform.parent;

			// Scale is copied only when there is a parent.
			if (specialStatePrefab.transform.parent != null)
			{
				specialStatePrefab.transform.localScale = myTransform.localScale;
			}

			// Registered with the level for cleanup when that list exists.
			if (LevelView.current != null && LevelView.current._objectsToDestroy != null)
			{
				LevelView.current._objectsToDestroy.Add(specialStatePrefab);
			}
		}

		/// <summary>
		/// Like ReplaceWithPrefab, but the prefab is then made a child of the ship.
		/// </summary>
		public void AttachPrefab(string Prefabs_ViewEnemyShips_SpecialStates_prefabname)
		{
			GameObject specialStatePrefab = ResourcesManager.Self.LoadViewEnemyShipPreafab(Prefabs_ViewEnemyShips_SpecialStates_prefabname);
			specialStatePrefab.transform.position = myTransform.position;
			specialStatePrefab.transform.rotation = myTransform.rotation;
			specialStatePrefab.transform.parent = myTransform.parent;

			if (specialStatePrefab.transform.parent != null)
			{
				specialStatePrefab.transform.localScale = myTransform.localScale;
			}

			// Reparenting and resetting the local pose overrides the world pose copied above, so
			// the prefab ends at the ship's origin with unit local scale.
			specialStatePrefab.transform.parent = myTransform;
			specialStatePrefab.transform.localPosition = Vector3.zero;
			specialStatePrefab.transform.localRotation = Quaternion.Euler(Vector3.zero);
			specialStatePrefab.transform.localScale = Vector3.one;


			if (LevelView.current != null && LevelView.current._objectsToDestroy != null)
			{
				LevelView.current._objectsToDestroy.Add(specialStatePrefab);
			}
		}

		/// <summary>
		/// Mounts a prefab at a child path of the ship, or at its root when path is empty, and
		/// records it for UnMountPrefab.
		/// </summary>
		public void MountPrefab(string prefabName, string path, string prefabID)
		{
			GameObject attachPref = ResourcesManager.Self.LoadPrefab(prefabName);

			Transform attachTo = null;

			// Find takes a path relative to the ship's transform.
			if (path != string.Empty)
			{
				attachTo = myTransform.Find(path);
				Debug.Log("Uso find: " + path);
			}
			else
			{
				attachTo = myTransform;
				Debug.Log("Non Uso find");
			}
			

			// When the path is not found, an error is logged and the prefab is neither parented
			// nor recorded.
			if (attachTo == null)
			{
				Debug.LogError("GenericViewShip.mountPrefab: unable to find " + path + " on " + myTransform.name);
				return;
			}

			// Only the position is aligned. The prefab keeps its own rotation.
			attachPref.transform.position = attachTo.position;
			attachPref.transform.parent = attachTo;

			Debug.Log("Registro " + prefabID);

			// A repeated ID replaces the entry.
			attachedPrefabs[prefabID] = attachPref;

		}

		/// <summary>
		/// Unknown IDs are ignored.
		/// </summary>
		public void UnMountPrefab(string prefabID)
		{
			Debug.Log("Unmounting " + prefabID);
			if (attachedPrefabs.ContainsKey(prefabID))
			{			
				GameObject.Destroy(attachedPrefabs[prefabID]);
				attachedPrefabs.Remove(prefabID);
				Debug.Log(prefabID + " unmounted");
			}
		}

		/// <summary>
		/// Like AttachPrefab, but it also hides the ship's own renderers so the prefab shows in its
		/// place.
		/// </summary>
		public void AddPrefab(string Prefabs_ViewEnemyShips_SpecialStates_prefabname)
		{
			GameObject specialStatePrefab = ResourcesManager.Self.LoadViewEnemyShipPreafab(Prefabs_ViewEnemyShips_SpecialStates_prefabname);
			specialStatePrefab.transform.position = myTransform.position;
			specialStatePrefab.transform.rotation = myTransform.rotation;
			specialStatePrefab.transform.parent = myTransform.parent;

			if (specialStatePrefab.transform.parent != null)
			{
				specialStatePrefab.transform.localScale = myTransform.localScale;
			}

			// Runs before the prefab is parented, so the newly attached prefab's renderers stay
			// visible.
			GameObjectFactory.SetGameObjectRendererRecursive(_shipGameObject, false);

			specialStatePrefab.transform.parent = myTransform;
			specialStatePrefab.transform.localPosition = Vector3.zero;
			specialStatePrefab.transform.localRotation = Quaternion.Euler(Vector3.zero);
			specialStatePrefab.transform.localScale = Vector3.one;

			if(LevelView.current!= null && LevelView.current._objectsToDestroy != null)
			{
				LevelView.current._objectsToDestroy.Add(specialStatePrefab);
			}
		}

		#endregion

		/// <summary>
		/// Places the explosion where the ship was at the last screen-position sample. A null load
		/// is skipped.
		/// </summary>
		public void AddExplosionPrefab(string prefabName)
		{
			GameObject explosionPrefab = ResourcesManager.Self.LoadCommonPrefab_PlatformDependent(prefabName);
			if (explosionPrefab == null)
			{
				return;
			}
			
			explosionPrefab.transform.position = _lastPos3D;

			if (LevelView.current != null && LevelView.current._objectsToDestroy != null)
			{
				LevelView.current._objectsToDestroy.Add(explosionPrefab);
			}
		}

		/// <summary>
		/// Places a hit effect at parentGo, turned to look from there toward this ship.
		/// </summary>
		public void AddHitPrefab(string prefabName, GameObject parentGo)
		{
			GameObject explosionPrefab = ResourcesManager.Self.LoadCommonPrefab_PlatformDependent(prefabName);
			if (explosionPrefab == null)
			{
				return;
			}

			if (parentGo == null)
			{
				return;
			}

			if (shipGameObject == null)
			{
				return;
			}

			explosionPrefab.transform.position = parentGo.transform.position;

			Vector3 rotationVector = shipGameObject.transform.position - parentGo.transform.position;

			// LookRotation of a zero vector is invalid, so when the two positions coincide the
			// prefab's rotation is left alone.
			if (rotationVector.magnitude != 0f)
			{
				explosionPrefab.transform.rotation = Quaternion.LookRotation(rotationVector);
			}
		}

		/// <summary>
		/// Plays a clip on the ship's Animation component, if the GameObject exists.
		/// </summary>
		public void PlayAnimation(string animationName)
		{
			if (shipGameObject == null)
			{
				return;
			}

			shipGameObject.animation.Play(animationName);
		}

		/// <summary>
		/// Leaves a lingering copy of the ship after death when the definition asks for one.
		/// </summary>
		public void CreateACloneAndAddPrefabAsChild() // AUTODESTROY
		{
			// The value doubles as the copy's lifetime. Zero or less skips the copy.
			if (logic.shipDef.KeepShipGODuringExplosionGfx > 0)
			{
				// The copy is stripped of movement, formation, shooting, minimap, collision and
				// fade scripts and its collider, so it does not act or collide.
				GameObject explosionPrefab = GameObject.Instantiate(shipGameObject) as GameObject;

				GameObject.Destroy(explosionPrefab.GetComponent<CPUMover>());
				GameObject.Destroy(explosionPrefab.GetComponent<FormationScript>());
				GameObject.Destroy(explosionPrefab.GetComponent<CPUShooter>());
				GameObject.Destroy(explosionPrefab.GetComponent<MiniMapViewerScript>());
				GameObject.Destroy(explosionPrefab.GetComponent<ColliderScript>());
				GameObject.Destroy(explosionPrefab.GetComponent<InOutScript>());
				GameObject.Destroy(explosionPrefab.collider);

				AutoDestroyScript script = explosionPrefab.AddComponent<AutoDestroyScript>();
				script.duration = logic.shipDef.KeepShipGODuringExplosionGfx;

				// Sets the float "_Sbrillume" to 0 on the copy's materials.
				GameObjectFactory.SetGameObjectMaterialFloatRecursive(explosionPrefab, "_Sbrillume", 0);

			}
		}

		#region SCRIPTS CONDITIONS

		private List<string> _alreadyEnterChunk = new List<string>();
		private List<string> _alreadyExitChunk = new List<string>();
		/// <summary>
		/// Returns false for IDs listed in _alreadyEnterChunk. Otherwise the edge-triggered check
		/// below decides.
		/// </summary>
		public bool EnterInChunk(string id)
		{

			if (_alreadyEnterChunk.Contains(id))
			{
				return false;
			}

			return EnterInChunkAlways(id);
		}

		/// <summary>
		/// Per-chunk state shared by enter and exit: 0 means armed for enter, 1 means armed for
		/// exit. This makes the two checks alternate.
		/// </summary>
		private Dictionary<string, int> _chunkState = new Dictionary<string, int>();

		/// <summary>
		/// Edge-triggered. For example, inside a new chunk the state becomes 0 and the method
		/// returns true, setting it to 1. Further calls while inside return false until
		/// ExitFromChunkAlways resets it.
		/// </summary>
		public bool EnterInChunkAlways(string id)
		{
			if (shipGameObject == null)
			{
				return false;
			}

			// An unknown chunk ID is simply false here, with no error.
			if (!LevelView.current.chunks.ContainsKey(id))
			{
				return false;
			}

			ChunkView chunk = LevelView.current.chunks[id];

			// Being outside never changes the state in this method.
			if (chunk.IsInside(myTransform.position))
			{
				if (!_chunkState.ContainsKey(id))
				{
					_chunkState[id] = 0;
				}

				bool decision = false;

				// Only the first inside check after arming reports true.
				if (_chunkState[id] == 0)
				{
					decision = true;
					_chunkState[id] = 1;
				}

				return decision;
			}

			return false;
		}

		/// <summary>
		/// Returns false for IDs listed in _alreadyExitChunk. Otherwise the edge-triggered check
		/// below decides.
		/// </summary>
		public bool ExitFromChunk(string id)
		{
			if (_alreadyExitChunk.Contains(id))
			{
				return false;
			}

			return ExitFromChunkAlways(id);
		}

		/// <summary>
		/// Mirror of EnterInChunkAlways. It returns true once on leaving and re-arms the enter
		/// check.
		/// </summary>
		public bool ExitFromChunkAlways(string id)
		{
			if (shipGameObject == null)
			{
				return false;
			}

			// An unknown chunk is reported here and counts as no exit.
			if (!LevelView.current.chunks.ContainsKey(id))
			{
				ScriptManager.Error("chunk with id=" + id + " not found");
				return false;
			}

			ChunkView chunk = LevelView.current.chunks[id];

			// Being inside never changes the state in this method.
			if (!chunk.IsInside(myTransform.position))
			{
				// A chunk never entered starts as armed for exit, so the first check made from
				// outside returns true once.
				if (!_chunkState.ContainsKey(id))
				{
					_chunkState[id] = 1;
				}

				bool decision = false;

				if (_chunkState[id] == 1)
				{
					decision = true;
					_chunkState[id] = 0;
				}

				return decision;
			}

			return false;
		}

		#endregion
	
		#region SCRIPT COLLISIONS

		/// <summary>
		/// Prefers a CPUMover, falls back to a UserShipMover, and returns null when the ship has
		/// neither.
		/// </summary>
		public IMover GetCurrentMover()
		{
			CPUMover m = shipGameObject.GetComponent<CPUMover>();
			if (m != null)
			{
				return m;
			}

			UserShipMover m2 = shipGameObject.GetComponent<UserShipMover>();
			return m2;
		}

		/// <summary>
		/// Treats the contact as a 2D elastic collision on the x/z plane and applies the resulting
		/// velocities to both movers as extra force.
		/// </summary>
		protected virtual void BounceOnCollision(GenericViewShip otherCollidableShip, float mul)
		{
			if (logic.shipDef.IgnoreBounce || otherCollidableShip.logic.shipDef.IgnoreBounce)
			{
				return;
			}

			IMover mover = GetCurrentMover();
			IMover otherMover = otherCollidableShip.GetCurrentMover();

			// Fixed CPU movers and missing movers are not bounced.
			if (mover == null || mover is CPUMover_Fixed)
			{
				return;
			}

			if (otherMover == null)
			{
				return;
			}

			// Height is ignored. Only x and z take part.
			Vector2 myPos = new Vector2(myTransform.position.x, myTransform.position.z);
			Vector2 otherPos = new Vector2(otherCollidableShip.myTransform.position.x, otherCollidableShip.myTransform.position.z);

			Vector2 v1 = myPos - otherPos;
			float v1m = v1.magnitude;
			v1.Normalize();

			// v1 is the unit normal from the other ship to this one, and v2 is the tangent
			// perpendicular to it.
			Vector2 v2 = new Vector2(v1.y, -v1.x);

			// When the positions coincide there is no normal, so the other ship is nudged 0.01 on
			// x to give the next contact a direction.
			if (v1m == 0)
			{
				otherCollidableShip.myTransform.position += new Vector3(0.01f, 0, 0);
				return;
			}

			// Mass attribute, defaulting to 1.
			float m1 = logic.attributes.GetFloat("Mass", 1);
			float m2 = otherCollidableShip.logic.attributes.GetFloat("Mass", 1);
			float m = m1 + m2;

			// COLLISION
			Vector2 v1o = mover.SpeedVector;
			Vector2 v2o = otherMover.SpeedVector;

			// Splits each velocity into normal and tangential parts. The tangential parts are kept
			// unchanged.
			Vector2 v1op1 = v1 * Vector2.Dot(v1o, v1);
			Vector2 v1op2 = v2 * Vector2.Dot(v1o, v2);
			Vector2 v2op1 = v1 * Vector2.Dot(v2o, v1);
			Vector2 v2op2 = v2 * Vector2.Dot(v2o, v2);

			// 1D elastic exchange along the normal using the magnitudes of the normal parts.
			// Example with both masses 1, this ship's normal speed 2 and the other's 0: v1f's
			// normal part is 0, and v2f is -2·v1, pushing the other ship away from this one.
			Vector2 v1f = v1op2 + v1 * ((m1 - m2) / m * v1op1.magnitude + 2 * m2 / m * v2op1.magnitude);
			if (this is PlayerViewShip) // player
			{
				v1f = -v1f;
			}

			// Normal parts are taken as magnitudes, so their original direction along the normal
			// does not enter the result.
			Vector2 v2f = v2op2 - v1 * ((m2 - m1) / m * v2op1.magnitude + 2 * m1 / m * v1op1.magnitude);

			// Each result is capped at length 2. For example, (3,4) becomes (1.2,1.6).
			if (v1f.magnitude > 2f)
			{
				v1f = v1f.normalized * 2f;
			}

			if (v2f.magnitude > 2f)
			{
				v2f = v2f.normalized * 2f;
			}

			// Applies the forces to both movers, so each call affects both ships.
			mover.ExtraForce(new Vector3(v1f.x, 0, v1f.y) * 1f);
			otherMover.ExtraForce(new Vector3(v2f.x, 0, v2f.y) * 1f);

			// Debug drawing only: a green ray for the player, a blue ray plus a red cross for
			// other ships.
			if (JaltatoRetroGame.DEBUG)
			{
				Color c = Color.blue;

				if (this is PlayerViewShip) //player
				{
					c = Color.green;
				}
				else
				{
					Debug.DrawRay(shipGameObject.transform.position, Vector3.forward * 10, Color.red, 1f);
					Debug.DrawRay(shipGameObject.transform.position, Vector3.back * 10, Color.red, 1f);
					Debug.DrawRay(shipGameObject.transform.position, Vector3.left * 10, Color.red, 1f);
					Debug.DrawRay(shipGameObject.transform.position, Vector3.right * 10, Color.red, 1f);
				}

				Debug.DrawRay(shipGameObject.transform.position, new Vector3(v1f.x, 0, v1f.y).normalized * 100, c, 1f);
			}
		}

		#endregion
	}
}
