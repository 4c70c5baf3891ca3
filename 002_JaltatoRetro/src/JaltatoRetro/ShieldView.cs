/*
 * Shield views attached to a ship. The base class registers itself with the process runner and
 * counts bullets absorbed by the player's shields. The three subclasses differ in how they build
 * the shield object: ShieldView_Base only parents a visual prefab to the ship, while the two
 * collider variants add a ColliderScript so that bullets reach CollisionWithBullet through the
 * ICollidable handlers. Settings are read as strings from the definition's viewClassParams, and
 * each subclass destroys its game object in Destroy after the base teardown.
 */
using UnityEngine;
using telvaTro.Processes;

namespace JaltatoRetro
{
	public class ShieldView : Process, IJaltatoRetroView
	{
		public ShieldDef def;
		public ShieldLogic_Base logic;
		public IWeaponable owner;

		protected GenericViewShip _genericShip;

		public GenericViewShip ownerShip { get {return _genericShip;} }
		
		public override void Initialize ()
		{
			// owner must be a GenericViewShip or this cast throws; subclasses use _genericShip
			// right after base.Initialize returns.
			_genericShip = (GenericViewShip)owner;
			base.Initialize();
			// Registers the shield with the process runner; each subclass's own setup runs only
			// after this call returns.
			ApplicationManager.Run(this);
		}
		
		public override void Update ()
		{
			base.Update();
		}

		public override void Destroy ()
		{
			base.Destroy();
		}

		public virtual void CollisionWithBullet (Bullet bullet)
		{
			// Only shields whose parent ship is the player add to the absorbed-bullets statistic;
			// every subclass calls this first.
			if( logic.parentShip is PlayerLogicShip )
			{
				JaltatoRetroStats.Self.LevelStatAdd("PlayerAbsorbedBullets", 1);
			}
		}
	}
	
	public class ShieldView_Base : ShieldView
	{
		private const string PREFAB = "ShieldPrefab";
		protected GameObject _shieldGO;
		
		public override void Initialize ()
		{
			base.Initialize ();
			
			var args =  def.viewClassParams;
			// Falls back to the "Shield01" prefab when no ShieldPrefab parameter is given.
			var prefab = args.ContainsKey(PREFAB) ? args[PREFAB] : "Shield01";
			
			_shieldGO = ResourcesManager.Self.LoadCommonPrefab(prefab);
			_shieldGO.transform.parent = _genericShip.shipGameObject.transform;
			_shieldGO.transform.localPosition = Vector3.zero;
		}
		
		public override void Update ()
		{
			base.Update ();
			
			// Once the shield object has been destroyed elsewhere, Unity's null check on it
			// succeeds and the process stops itself.
			if( _shieldGO == null )
			{
				ApplicationManager.Stop(this);
				return;
			}
		}

		public override void CollisionWithBullet (Bullet bullet)
		{
			base.CollisionWithBullet (bullet);
		}
		
		public override void Destroy ()
		{
			base.Destroy();
			GameObject.Destroy(_shieldGO);
		}
	}

	public class ShieldView_Collider : ShieldView,  ICollidable
	{
		private const string CHILDNAME = "OwnerShipChildAsParent";
		private const string ROTY = "RotationY";
		private const string PREFAB = "ShieldPrefab";
		private const string DISTANCE = "ShieldDistance";
		
		protected GameObject _shieldGO;
		
		public override void Initialize ()
		{
			base.Initialize();
			
			var args = def.viewClassParams;
			// Unlike ShieldView_Base, this variant has no fallback: the ShieldPrefab parameter is
			// required.
			_shieldGO = ResourcesManager.Self.LoadCommonPrefab_PlatformDependent(args[PREFAB]);
			_shieldGO.transform.parent = _genericShip.shipGameObject.transform;
			var distance = 0f;

			if(args.ContainsKey (DISTANCE))
			{
				// Distance and RotationY are parsed with the invariant culture.
				distance = float.Parse(args[DISTANCE], System.Globalization.CultureInfo.InvariantCulture);
			}

			// ShieldDistance offsets the shield along the ship's local x axis; a value of "2.5"
			// places it 2.5 units from the ship's origin on x.
			_shieldGO.transform.localPosition = new Vector3(distance, 0f, 0f);
			
			// Makes this shield the collidable behind the prefab's collider, which is how
			// OnCollisionEnter below is reached.
			var scp = _shieldGO.AddComponent<ColliderScript>();
			scp.collidable = this;
			
			// Reparenting to a named child also resets the position, which discards any
			// ShieldDistance offset.
			if(args.ContainsKey (CHILDNAME))
			{
				_shieldGO.transform.parent = _genericShip.shipGameObject.transform.Find( args[CHILDNAME] );
				_shieldGO.transform.localPosition = Vector3.zero;
			}
			
			if(args.ContainsKey (ROTY))
			{
				// RotationY turns the shield about the vertical axis, in degrees, relative to its
				// parent.
				_shieldGO.transform.localRotation = Quaternion.Euler(0f, float.Parse(args[ROTY], System.Globalization.CultureInfo.InvariantCulture), 0f);
			}
		}
		
		public override void Update ()
		{
			base.Update ();	
		}

		public override void CollisionWithBullet (Bullet bullet)
		{
			base.CollisionWithBullet (bullet);
			
			// The hit graphic plays only for bullets from the other side, because this shield's
			// tag is the owner ship's tag.
			if( bullet.collisionTag != collisionTag )
			{
				ownerShip.AddHitPrefab(bullet.myDef.HitGfx, bullet.bulletGameObject);
			}

			// Bullets flagged ignoreShieldCollision pass through. All other bullets are destroyed
			// whichever side fired them, so same-side bullets are also stopped, just without a hit
			// effect.
			if( !bullet.myDef.ignoreShieldCollision )
				bullet.DestroyBullet();
		}

		public override void Destroy ()
		{
			base.Destroy();
			GameObject.Destroy(_shieldGO);
		}
		
		#region ICOLLISIONABLE IMPL
		/// <summary>
		/// The tag always mirrors the owner ship; the setter discards any write.
		/// </summary>
		public string collisionTag 
		{
			get{ return ownerShip.collisionTag; }
			set{}
		}

		public void OnCollisionEnter (ICollidable otherCollidable)
		{
			// Only bullets are handled; other collidables, and all stay, exit and friend events,
			// are ignored.
			if( otherCollidable is Bullet )
			{
				CollisionWithBullet( (Bullet)otherCollidable );	
			}
		}

		public void OnCollisionStay (ICollidable otherCollidable)
		{
		}

		public void OnCollisionExit (ICollidable otherCollidable)
		{
		}

		public void OnCollisionEnterFriend (ICollidable otherCollisable)
		{
		}

		public void OnCollisionStayFriend (ICollidable otherCollidable)
		{
		}
		#endregion ICOLLISIONABLE IMPL
	}
	
	public class ShieldView_ColliderTest : ShieldView,  ICollidable
	{
		private const string CHILDNAME = "OwnerShipChildAsParent";
		private const string ROTY = "RotationY";
		
		protected GameObject _shieldGO;
		
		public override void Initialize ()
		{
			base.Initialize();
			// This variant always loads a fixed test prefab at the ship's origin and ignores the
			// ShieldPrefab and ShieldDistance parameters.
			_shieldGO = ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("ShieldColliderTest");
			_shieldGO.transform.parent = _genericShip.shipGameObject.transform;
			_shieldGO.transform.localPosition = Vector3.zero;
			
			var scp = _shieldGO.AddComponent<ColliderScript>();
			scp.collidable = this;
			
			var args = def.viewClassParams;
			
			if(args.ContainsKey (CHILDNAME))
			{
				_shieldGO.transform.parent = _genericShip.shipGameObject.transform.Find( args[CHILDNAME] );
				_shieldGO.transform.localPosition = Vector3.zero;
			}
			
			if(args.ContainsKey (ROTY))
			{
				_shieldGO.transform.localRotation = Quaternion.Euler(0f, float.Parse(args[ROTY], System.Globalization.CultureInfo.InvariantCulture), 0f);
			}
		}
		
		public override void Update ()
		{
			base.Update ();	
		}

		public override void CollisionWithBullet (Bullet bullet)
		{
			base.CollisionWithBullet (bullet);
			
			// Here only bullets from the other side are destroyed; same-side bullets pass through,
			// and ignoreShieldCollision is never checked.
			if( bullet.collisionTag != collisionTag )
			{
				ownerShip.AddHitPrefab(bullet.myDef.HitGfx, bullet.bulletGameObject);
				bullet.DestroyBullet();
			}
		}

		public override void Destroy ()
		{
			base.Destroy();
			GameObject.Destroy(_shieldGO);
		}
		
		#region ICOLLISIONABLE IMPL
		public string collisionTag 
		{
			get{ return ownerShip.collisionTag; }
			set{}
		}

		public void OnCollisionEnter (ICollidable otherCollidable)
		{
			if( otherCollidable is Bullet )
			{
				CollisionWithBullet( (Bullet)otherCollidable );	
			}
		}

		public void OnCollisionStay (ICollidable otherCollidable)
		{
		}

		public void OnCollisionExit (ICollidable otherCollidable)
		{
		}

		public void OnCollisionEnterFriend (ICollidable otherCollisable)
		{
		}

		public void OnCollisionStayFriend (ICollidable otherCollidable)
		{
		}
		#endregion ICOLLISIONABLE IMPL
	}
}
