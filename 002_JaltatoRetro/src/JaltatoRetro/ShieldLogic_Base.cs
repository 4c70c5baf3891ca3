using UnityEngine;

using telvaTro.Processes;

namespace JaltatoRetro	
{
	/// <summary>
	/// A shield that lasts for its def's duration, or forever, and adds the def's "Owner" attribute
	/// modifiers to the ship it joins.
	/// </summary>
	public class ShieldLogic_Base : ShipLogicComponent, IProcess
	{
		//--------------
		// public methods
		//--------------
		public bool       ignorePause { get { return false; } } // from IProces


		//--------------
		// protected populated at Intitialize method
		//--------------
		protected ShieldDef       _def;
		protected bool 			  _lifeInfinite;
		protected float			  _lifeDuration;
		protected float           _life;
		
		public ShieldLogic_Base(string shieldType_)
		{
			//---- load shield definition ----
			_def = JaltatoRetroDef.Self.GetShieldDef(shieldType_);
			
			Initialize();
		}

		public ShieldDef def
		{
			get{ return _def; }
		}

		public void Initialize() // From IPRocess, called by ApplicationManager when added as Process
		{
			ApplicationManager.Run(this);
			
			//--- load and convert attributes
			float lifeF = 0;
			float.TryParse(_def.duration, out lifeF);
			// A duration that is empty, does not parse, or is "0" makes the shield infinite.
			if(lifeF == 0)
				_lifeInfinite = true;
			else
				_lifeDuration = _life = lifeF;

		}
		public void Update() // From IPRocess, called by Application Manager on every frame
		{
			if(!_lifeInfinite)
			{
				_life  -= Time.deltaTime;
				if(_life <= 0) 
				{
					// When the life runs out the process is stopped, and the ApplicationManager
					// then calls Destroy, which detaches the shield from the ship.
					ApplicationManager.Stop(this);
				}
			}
		}
		public void Destroy() // From IPRocess, called by Application Manager when removed as Process
		{
			RemoveFromShip(this.parentShip);
		}

		public override void AddToShip(GenericLogicShip ship)
		{
			base.AddToShip(ship);

			AttributeModifierGroupDef activatedPowerUps = def.GetAttributeModifiersGroupByID("Owner");
			// With no "Owner" group the shield attaches and changes no attributes.
			if(activatedPowerUps == null)return;
			foreach(AttributeModifierDef modifierDef in activatedPowerUps.attributeModifierList)
			{
				AttributeModifier_Base modifier = new AttributeModifier_Base(modifierDef);
				modifier.AddToShip(ship);
			}
		}
			

		public override string ToString()
		{
			return "Shield [" + def.name + "] Time:" + _life + "]";
		}

		/// <summary>
		/// Returns the share of life left, from 0 to 1. For example, 2.5 of 10 seconds left gives
		/// 0.25. An infinite shield always reports 1.
		/// </summary>
		public float GetNormalizedValue()
		{
			if(_lifeInfinite)
				return 1;
			else
				if(_lifeDuration!=0)
				return _life/_lifeDuration;
			else
				return 0;
		}
	}		
}
