/*
 * Runtime logic of one ship, shared by player, enemy and friendly ships. CreateFromDef builds the
 * instance, from the def's implementation class when one is named, sets Def and calls Initialize,
 * which copies the def's attributes and registers the ship with ApplicationManager so Update runs
 * each frame. Weapons, shields, modifiers and the power-up ramp attach through AddComponent into a
 * by-type dictionary plus an ordered list, and SetUpView creates the def's parts on its first
 * call. Once Health is at or below zero, Update calls the virtual ShipDeath, which leads to
 * DestroyShip: OnDestroy fires, the process stops, and Destroy tears down every component.
 */
using System;
using System.Collections.Generic;
using telvaTro.Processes;
using telvaTro.Factories;

using UnityEngine;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class GenericLogicShip : StateScriptableObjectLogic, IAttributable, IGenericLogicShip, IProcess
    {
		////--------------
		//// public methods
		////--------------
		public bool 			ignorePause { get { return false; } }

		//--------------
		// protected populated at Intitialize method
		//--------------
		public AttributesGroupLogic attributes;
		/// <summary>
		/// Attribute handles cached lazily by the matching property getters; the setters write
		/// through them, so a getter must run before its setter.
		/// </summary>
		protected AttributeLogic _speed;
		protected AttributeLogic _health;
        protected AttributeLogic _hyperSpeedMax;
        protected AttributeLogic _hyperSpeedStartTime;
        protected AttributeLogic _hyperSpeedAcceleration;
        protected AttributeLogic _hyperSpeedDeceleration;
		public  int index;
		
		////--------------
		//// protected populated at Update method
		////--------------
		protected bool 			 _ghostMode;
		public bool 			 pinging;
		public bool 			 isTarget;
		public string 			 targetName;

		/// <summary>
		/// Set once DestroyShip has run on a non-player ship, so repeated ShipDeath calls destroy
		/// it only once.
		/// </summary>
		protected bool _alreadyDestroyed;
		
		
		public GenericViewShip view;
		//--------------
		// private - to store components references
		//--------------
		protected Dictionary<Type, List<IShipLogicComponent> > _components = new Dictionary<Type, List<IShipLogicComponent> >();
		/// <summary>
		/// The dictionary is keyed by each component's exact runtime type, so a subclass is not
		/// listed under its base type; this plain list keeps insertion order across all types.
		/// </summary>
		protected List<IShipLogicComponent> 				   _componentsPlainList = new List<IShipLogicComponent>();
		protected PowerUpRamp_Base _powerUpRamp;
		protected bool 										   _firstTime = true;
		
		////--------------
		//// Events
		////--------------
		public event ShipLogicComponentEvent OnComponentAdd;
		public event ShipLogicComponentEvent OnComponentRemove;
        public event ShipLogicStateEvent     OnDestroy;
        public event ShipLogicStringPointEvent OnPointsUp;
		public delegate void ShipLogicComponentEvent(IShipLogicComponent sender);
		public delegate void ShipLogicStateEvent();
        public delegate void ShipLogicStringPointEvent(IGenericLogicShip sender, float deltapoint, float mulPoint);
        /// 
		/// static method to create instances of ships
		/// 
		/// <param name="fileName">
		/// A <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// A <see cref="GenericLogicShip"/>
		/// </returns>
		public static T CreateFromFile<T>(string fileName) where T : IGenericLogicShip
		{
			//---- Load definition ----
			GenericShipDef def = JaltatoRetroDef.Self.GetShipDef(fileName);

			return CreateFromDef<T>(def);
		}

		/// <summary>
		/// static method to create instances of ships
		/// </summary>
		/// <returns>
		/// The from def.
		/// </returns>
		/// <param name='def'>
		/// Def.
		/// </param>
		public static T CreateFromDef<T>(GenericShipDef def) where T : IGenericLogicShip
		{
			// If the def names an implementation class, that class is created instead of T. It has
			// to be in the JaltatoRetro namespace and derive from GenericLogicShip, or the casts
			// fail.
			Type type = typeof(T); 
			if (!string.IsNullOrEmpty(def.implementationClassName))
			{
				JaltatoRetroLocator locator = new JaltatoRetroLocator();
				type = ReflectionUtils.GetTypeUsingAssembly("JaltatoRetro."+def.implementationClassName, locator);
			}
			// Activator needs a public parameterless constructor. Def must be set before
			// Initialize, because SetUpAttributes reads shipDef.attributes.
			IGenericLogicShip ship = System.Activator.CreateInstance(type) as IGenericLogicShip;
			((GenericLogicShip)ship).Def = def;
			((GenericLogicShip)ship).Initialize();
			
			return (T)ship;
		}
		
		public GenericShipDef shipDef
		{
			get{return (GenericShipDef)Def;}
		}
		public float speed
		{
			get{ 
				if(_speed == null) _speed =  attributes.GetAttribute("Speed");
				return _speed.floatValue; 
			}
		}
		
		public float health
		{
			get{ 
				if(_health == null) _health =  attributes.GetAttribute("Health");
				return _health.floatValue; 
			}
			// Relies on _health being cached by the getter; Update reads health every frame, so
			// this holds after the first Update.
			set{
				_health.floatValue = value;
			}
		}

        public float hyperSpeedMax
        {
            get
            {
                if (_hyperSpeedMax == null) _hyperSpeedMax = attributes.GetAttribute("HyperSpeedMax");
                return _hyperSpeedMax.floatValue;
            }
            set { _hyperSpeedMax.floatValue = value; }
        }

        public float hyperSpeedStartTime
        {
            get
            {
                if (_hyperSpeedStartTime == null) _hyperSpeedStartTime = attributes.GetAttribute("HyperSpeedStartTime");
                return _hyperSpeedStartTime.floatValue;
            }
            set { _hyperSpeedStartTime.floatValue = value; }
        }

        public float hyperSpeedAcceleration
        {
            get
            {
                if (_hyperSpeedAcceleration == null) _hyperSpeedAcceleration = attributes.GetAttribute("HyperSpeedAcceleration");
                return _hyperSpeedAcceleration.floatValue;
            }
            set { _hyperSpeedAcceleration.floatValue = value; }
        }

        public float hyperSpeedDeceleration
        {
            get
            {
                if (_hyperSpeedDeceleration == null) _hyperSpeedDeceleration = attributes.GetAttribute("HyperSpeedDeceleration");
                return _hyperSpeedDeceleration.floatValue;
            }
            set { _hyperSpeedDeceleration.floatValue = value; }
        }
		
		public bool ghostMode
		{
			get{ return _ghostMode;}
			set{_ghostMode = value;}
		}

		public override void Initialize()
		{
		    // Attributes are copied before the ship is registered, because once it is registered,
		    // Update reads Health every frame.
		    base.Initialize();
			//---- load initial attributes ----
			SetUpAttributes();
			//---- add logic to application manager ----
			ApplicationManager.Run(this);
		}
		public override void Update()
		{
		    base.Update();
			
			//---- analize destroy ----
			if(health <= 0)
			{
				// Runs on every Update while Health stays at or below zero, so ShipDeath overrides
				// must tolerate repeated calls.
				ShipDeath();
			}
		}
		
		//----------	
		// public methods
		//----------
		public override void Destroy()
		{
			// Components go first; stopping each component process leads to its own Destroy.
			DestroyAllComponents();
			base.Destroy();
		}

        public virtual void DestroyShip()
        {
            // OnDestroy listeners run before the ship is stopped; by the IProcess contract,
            // stopping then calls Destroy, which clears the components.
            DispatchOnDestroy();
            ApplicationManager.Stop(this);
        }

		public virtual void ShipDeath()
		{
            // Player deaths log the floored x and z position when a view exists and call
            // DestroyShip every time; enemy deaths log metrics on every call but destroy only
            // once.
            if (this is PlayerLogicShip)
            {
                if (view != null && view.shipGameObject != null)
                {
                    JaltatoRetroGame.current.logic.metrics.PlayerShipDestroyed(Def.ID, Mathf.FloorToInt(view.shipGameObject.transform.position.x),
                        Mathf.FloorToInt(view.shipGameObject.transform.position.z));
                }
                DestroyShip();
            }
            else
            {
                JaltatoRetroGame.current.logic.metrics.EnemyShipDestroyed(Def.ID);
                if (!_alreadyDestroyed)
                {
                    DestroyShip();
                    _alreadyDestroyed = true;
                }
            }
		}
        protected void DispatchOnDestroy()
        {
            if (OnDestroy != null) OnDestroy();
        }
		#region Attributes methods
		public void SetUpAttributes()
		{
			//---- copy-instantiate attributes ----
			this.attributes =  AttributesGroupLogic.CreateFromDef(shipDef.attributes);
		}
		#endregion
		#region Componets methods
		public void AddComponent(IShipLogicComponent component)
		{
			// The exact runtime type is the key; OnComponentAdd fires after both lists hold the
			// component. ShipLogicComponent sets parentShip only after this returns.
			Type componentType = component.GetType();
			InitComponentList(componentType);
			_components[componentType].Add(component);
			_componentsPlainList.Add(component);
			
			if(OnComponentAdd!=null) OnComponentAdd(component);
		}
		public void RemoveComponent(IShipLogicComponent  component)
		{
			Type componentType = component.GetType();
			// The list is created first, so removing an unregistered type does not throw; removing
			// an absent component leaves the lists unchanged but still raises OnComponentRemove.
			InitComponentList(componentType);
			_components[componentType].Remove(component);
			_componentsPlainList.Remove(component);
			
			if(OnComponentRemove!=null) OnComponentRemove(component);
		}
		public List<IShipLogicComponent> GetComponents()
		{
			// Returns the live list, so callers see later changes and must not add or remove
			// components while iterating it.
			return _componentsPlainList;
		}
		public List<IShipLogicComponent> GetComponentsOfType(System.Type type)
		{
			// A miss stores and returns a new empty list, so the returned list stays live for
			// later additions of that exact type.
			if(_components.ContainsKey(type))
			{
				return _components[type];
			}
			else
			{
				_components[type] = new List<IShipLogicComponent>();
				return _components[type];
			}
		}
		private void InitComponentList(Type type)
		{
			if(!_components.ContainsKey(type))
				_components[type] = new List<IShipLogicComponent>();
		}
		public void DestroyAllComponents()
		{
			foreach(Type type in _components.Keys)
			{
				// Copied to an array because RemoveComponent edits the list being walked; no keys
				// are added here, since each component's type key already exists.
				IShipLogicComponent[] components = _components[type].ToArray();
				foreach(IShipLogicComponent component in components)
				{
					RemoveComponent(component);
					// A process component is stopped after removal; its Destroy calls
					// RemoveFromShip again, which finds it already gone.
					if(component is IProcess )
						ApplicationManager.Stop((IProcess)component);
				}
			}
		}
		public virtual void SetUpView(GenericViewShip view_)
		{
			view = view_;
			
			// The first call creates the parts from the def; later calls replay OnComponentAdd for
			// each existing part instead of creating duplicates.
			if(_firstTime)
			{
				SetupDefComponents();
				_firstTime = false;
			}
			else
			{
				SetupInstanceComponents();
			}

			//---- call logic actionReady
			IEventManager mgr = ApplicationManager.Services.Get<IEventManager>() as IEventManager;

			// READY is written after the components exist, so handlers can count on the weapons
			// and shields being attached.
			mgr.WriteEvent(this, "READY");
		}
		
		public void SetupDefComponents()
		{
			//---- instantiate weapons and add to ship ----
			if(shipDef.weaponRefs!=null)
			{
				foreach(WeaponDefRef def in shipDef.weaponRefs)
				{
					// Each weapon replaces any attached weapon with the same non-empty Tag, so two
					// refs sharing a Tag leave only the later one.
					WeaponLogic_Base weapon = new WeaponLogic_Base(def.weaponDefFileName);
					weapon.AddToShip(this);
				}
			}
			
			if(this is PlayerLogicShip)
				JaltatoRetroStats.Self.LoadPowerUpState(JaltatoRetroLogicState_Game.LEVELNAME);
				
			//---- instantiate shields and add to ship ----
			if(shipDef.shieldRefs != null)
			{
				foreach(ShieldDefRef def in shipDef.shieldRefs)
				{
					ShieldLogic_Base shield = new ShieldLogic_Base(def.shieldDefFileName);
					shield.AddToShip(this);
				}
			}
		}
		
		public void SetupInstanceComponents()
		{
			// Only raises OnComponentAdd; no components are created or added to the lists.
			foreach(IShipLogicComponent component in _componentsPlainList)
			{
				if(OnComponentAdd!=null) OnComponentAdd(component);
			}
		}

		public bool HasWeapon(string name)
		{
			// Matches only components whose type is exactly WeaponLogic_Base and compares def.name
			// case-sensitively, unlike GetWeaponByName.
			if(!_components.ContainsKey(typeof(WeaponLogic_Base))) return false;
			foreach(var component in _components[typeof(WeaponLogic_Base)])
			{
				if(component.GetType() == typeof(WeaponLogic_Base) &&
				   ((WeaponLogic_Base)component).def.name == name)
				{
					return true;
				}
			}
			return false;
		}
        public WeaponLogic_Base HasWeaponWithTag(string tag)
        {
            // Empty or null tags never match, so untagged weapons do not replace each other;
            // otherwise the first tagged match is returned.
            if (string.IsNullOrEmpty(tag)) return null;

            if(!_components.ContainsKey(typeof(WeaponLogic_Base))) return null;
			foreach(IShipLogicComponent component in _components[typeof(WeaponLogic_Base)])
			{
				if(component.GetType() == typeof(WeaponLogic_Base) &&
                   ((WeaponLogic_Base)component).def.Tag == tag)
				{
					return (WeaponLogic_Base)component;
				}
			}
            return null;
        }

		public PowerUpRamp_Base powerUpRamp
		{
			get
			{
				// Created on first access; its constructor registers it as a process and AddToShip
				// lists it as a component, so DestroyAllComponents removes and stops it.
				if(_powerUpRamp == null)
				{
					_powerUpRamp = new PowerUpRamp_Base();
					_powerUpRamp.AddToShip(this);
				}
				return _powerUpRamp;
			}
		}
		
		protected void ShowPoints(float deltaPoint, float mulPoint)
		{
			if (OnPointsUp != null)
			{
				OnPointsUp(this, deltaPoint, mulPoint);
			}
		}

		public string DebugString()
		{
			string dbgstr = "GHOSTMODE:" + _ghostMode;
			
			dbgstr += "\n" + attributes;
			
			foreach(Type type in _components.Keys)
			{
				dbgstr += "\nCOMPONENT[" + type.Name + "]";
				
				List<IShipLogicComponent> comps = _components[type];
				foreach(IShipLogicComponent comp in comps)
				{
					dbgstr += "\n    " + comp;
				}
                dbgstr += "\n---------------------------";
			}


		    // The state line is best effort: a missing state manager or a non-scripted state logs
		    // an error, and the string is still returned.
		    try
		    {
		        dbgstr += "\nSTATE=" + ((StateScriptableObjectState) StateManager.Current).Def.ID;
		    }
		    catch (Exception ex)
		    {
                Debug.LogError(ex);
		    }
            // This line is outside the try, so an enemy needs a WaveLogic parent whose current
            // state is scripted, or the call throws.
            if (this is EnemyLogicShip)
			    dbgstr += "\nFORMATION_STATE=" + ((StateScriptableObjectState)((WaveLogic)Parent).StateManager.Current).Def.ID;
			return dbgstr;
		}
		#endregion
		#region XML Scripoting methods
		/// <summary>
		/// Goes through WeaponLogic_Base.AddToShip, so a same-Tag weapon already attached is
		/// stopped.
		/// </summary>
		public void AddWeapon(string weaponName) {new WeaponLogic_Base(weaponName).AddToShip(this);}

        
		public void RemoveWeapon(string weaponName)
		{
			WeaponLogic_Base wpn = GetWeaponByName(weaponName);
			if(wpn != null)
			{ 
				// Only unlinks the weapon from the lists; unlike DestroyAllComponents, it does not
				// stop the weapon's process.
				RemoveComponent(wpn);
			}
		}
        /// <summary>
        /// WithOut removing it activate the weapon or deactivate it
        /// </summary>
        /// <param name="weaponName"></param>
        public void PauseWeapon(string weaponName)
		{
			WeaponLogic_Base wpn = GetWeaponByName(weaponName);
            if (wpn != null)
            {
                // The weapon stays attached, and its Update still counts down any finite duration
                // while it is inactive.
                wpn.active = false;
            }

		}
		public void ResumeWeapon(string weaponName)
		{
			WeaponLogic_Base wpn = GetWeaponByName(weaponName);
            if (wpn != null)
            {
                wpn.active = true;
            }

		}

		
		public WeaponLogic_Base GetWeaponByName(string weaponName)
		{
			foreach(IShipLogicComponent component in _componentsPlainList)
			{
				// Case-insensitive and matches WeaponLogic_Base subclasses too; returns the first
				// in insertion order, or null.
				if(component is WeaponLogic_Base && ((WeaponLogic_Base)component).def.name.ToLower() == weaponName.ToLower())
				{
					return (WeaponLogic_Base)component;
				}
			}
			return null;
		}



        public WeaponLogic_Base GetFirstWeapon()
        {
            foreach (IShipLogicComponent component in _componentsPlainList)
            {
                if (component is WeaponLogic_Base)
                {
                    return (WeaponLogic_Base)component;
                }
            }
            return null;
        }

        public void AddAttributeModifier(string attributeName, string operation, string valueStr, string effect, string duration, string end)

        {
	        var modifierDef = new AttributeModifierDef();

	        // Every argument is trimmed, so none may be null; the strings go into the def
	        // unparsed.
	        modifierDef.attributeToChange = attributeName.Trim();
	        modifierDef.operationString = operation.Trim();
	        modifierDef.valueString = valueStr.Trim();
			modifierDef.durationString = duration.Trim();
			modifierDef.effectString = effect.Trim();
			modifierDef.endString = end.Trim();

            AttributeModifier_Base modifier = new AttributeModifier_Base(modifierDef);
			modifier.AddToShip(this);
		}

		public bool AttributeIsLowerThan(string attributeName, string valString)
		{
			var attr = attributes.GetAttribute(attributeName);
			// float.Parse follows the current culture and throws on unreadable text.
			var val = float.Parse(valString);
			bool isLower = attr.floatValue < val;

			return isLower;
		}
		public bool AttributeIsGreaterThan(string attributeName, string valString)
		{
			var attr = attributes.GetAttribute(attributeName);
			var val = float.Parse(valString);

			return attr.floatValue > val;
		}

		public bool AttributeIsLowerThanPercentage(string attributeName, string valPercentage)
		{
			var attr = attributes.GetAttribute(attributeName);
			AttributeDef attrDef;
			attrDef = attr.def;
			float perc = float.Parse(valPercentage);
			// The argument is a fraction of the attribute's maximum, not a percent: "0.25" with
			// maxFloatValue 200 gives 50, so Health 40 counts as lower.
			var val =  perc * attrDef.maxFloatValue;
			bool isLower = attr.floatValue < val;

			return isLower;
		}
		public bool AttributeIsGreaterThanPercentage(string attributeName, string valPercentage)
		{
			var attr = attributes.GetAttribute(attributeName);
			AttributeDef attrDef;
			attrDef = attr.def;
			float perc = float.Parse(valPercentage);
			var val =  perc * attrDef.maxFloatValue;
			bool greater = attr.floatValue > val;

			return greater;
		}

		
		public void Ghost()	{ghostMode = true;}
		public void UnGhost(){ghostMode = false;}
		
		public void Hide()
		{ 
			GameObjectFactory.SetGameObjectRendererRecursive(view.shipGameObject, false);
		}
		public void Show()
		{
			GameObjectFactory.SetGameObjectRendererRecursive(view.shipGameObject, true);
		}
		public void Ping(string time) {new Ping_Base(float.Parse(time)).AddToShip(this);}
		public void Target(string boolString, string targetName)
		{
			// Any casing of "true" turns targeting on; any other text turns it off.
			isTarget = boolString.ToLower() == "true";
			this.targetName = targetName;
			
		}	
		
		#endregion
    }
}
