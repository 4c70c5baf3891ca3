using UnityEngine;

using telvaTro.Processes;

namespace JaltatoRetro
{
	/// <summary>
	/// A weapon with a lifetime, an ammo limit and its own attributes. Adding it replaces any
	/// weapon with the same Tag, and a bomb weapon uses up one of the ship's BombNumber.
	/// </summary>
	public class WeaponLogic_Base : ShipLogicComponent, IProcess
	{
		//--------------
		// public methods
		//--------------
		public bool ignorePause { get { return false; } }// from IProces


		//--------------
		// protected populated at Intitialize method
		//--------------
		protected WeaponDef       _def;
		protected bool 			  _lifeInfinite;
		protected float			  _lifeDuration;
		protected float           _life;
		protected float           _ammo;
		protected float           _bombQtyOnDestroy;
		public AttributesGroupLogic attributes;
		public bool active = true;
		
		public WeaponLogic_Base(string weaponType_)
		{
			//---- load Weapon definition ----
			_def = JaltatoRetroDef.Self.GetWeaponDef(weaponType_);
			
			Initialize();
		}

		public WeaponDef def
		{
			get{ return _def; }
		}

        public bool isInfinite
        {
            get { return _lifeInfinite; }
        }

        public float duration
        {
            get { return _lifeDuration; }
        }

		public void Initialize() // From IPRocess, called by ApplicationManager when added as Process
		{
			ApplicationManager.Run(this);
			//--- load and convert attributes
			float lifeF = 0;
			float.TryParse(_def.duration, out lifeF);
			// An empty, unparseable or zero duration means the weapon never expires.
			if(lifeF == 0)
				_lifeInfinite = true;
			else
				_lifeDuration = _life = lifeF;

            this._ammo = def.ammoLimit;

			// reload attributes
			attributes = AttributesGroupLogic.CreateFromDef(_def.attributes);

		}
		public void Update() // From IPRocess, called by Application Manager on every frame
		{
			if(!_lifeInfinite)
			{
				_life  -= Time.deltaTime;
				if(_life <= 0) 
				{
					ApplicationManager.Stop(this);
				}
			}
		}
		public void Destroy() // From IPRocess, called by Application Manager when removed as Process
		{
			RemoveFromShip(this.parentShip);

			// This runs after RemoveFromShip and depends on parentShip not having been cleared
			// there.
			if(IsBomb())
			{
				parentShip.attributes.GetAttribute("PlayerBombsFired").floatValue++;
			}
		}

		public override void AddToShip(GenericLogicShip ship)
		{
			string tag = this.def.Tag;
			// Looked up before base.AddToShip so the search finds the weapon already on the ship
			// and not this one.
			WeaponLogic_Base weaponWithSameTag = ship.HasWeaponWithTag(tag);
			
			base.AddToShip(ship);

			//---- check for installed weapons with the same Tag ----
			if(weaponWithSameTag!=null) 
			{
				// Stopping the older weapon's process detaches it through its Destroy.
				ApplicationManager.Stop(weaponWithSameTag);
			}
			
			if(IsBomb())
			{
				// Stores the bomb count left after this bomb. For example, 3 bombs gives
				// _bombQtyOnDestroy = 2, and BombNumber also becomes 2.
				_bombQtyOnDestroy = parentShip.attributes.GetAttribute("BombNumber").floatValue - 1;
				parentShip.attributes.GetAttribute("BombNumber").floatValue -= 1;
			}
		}

		public void SubtractAmmo(float number)
		{
			_ammo -= number;
			// An ammoLimit of 0 or less means unlimited ammo, and _ammo may then go negative
			// without destroying the weapon.
			if(def.ammoLimit>0 && _ammo <= 0) 
            {
				ApplicationManager.Stop(this);
            }
		}

        public bool IsBomb()
        {
          // The comparison is case-sensitive, so only the exact text "true" marks a bomb.
          return def.isBomb == "true";
        }

		public override string ToString()
		{
			return "Weapon [" + def.name + "] Time:" + _life + " | #Shooters:" + _def.shooters.Length + "]";
		}
	}		
}
