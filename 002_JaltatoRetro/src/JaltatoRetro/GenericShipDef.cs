/*
 * Describes a ship as data deserialized from XML. Attributes give names of sounds, effects, prefab
 * and bomb weapon plus flags, while child elements hold script definitions, weapon and shield
 * references, attributes and modifier groups. Modifier groups are read as an array, copied into a
 * list on first access, and indexed by ID on the first GetAttributeModifiersGroupByID call.
 * GetDefOfSameType resolves names of the same kind through the shared ship cache in
 * JaltatoRetroDef.
 */
using UnityEngine;

using System.Xml;
using System.Xml.Serialization;

using System.Collections.Generic;


namespace JaltatoRetro
{
	/// <summary>
	/// Definition of a ship read from XML. Defs are cached by JaltatoRetroDef, so one instance is
	/// shared by every ship that uses it and should not be changed per ship.
	/// </summary>
	public class GenericShipDef : StateScriptableObjectDef
	{	
		[XmlAttribute("ImplementationClass")]
		public string implementationClassName;
		
		[XmlAttribute("Name")]
		public string Name;
		
		
		[XmlAttribute("HitSfx")]
		public string HitSfx;
		
		[XmlAttribute("ExplosionSfx")]
		public string ExplosionSfx;
		
		[XmlAttribute("HitGfx")]
		public string HitGfx;
		
		[XmlAttribute("ExplosionGfx")]
		public string ExplosionGfx;
		
		[XmlAttribute("KeepShipGODuringExplosionGfx")]
		public float KeepShipGODuringExplosionGfx;
		
		[XmlAttribute("HpBar")]
		public bool HpBar;
		
		[XmlAttribute("CollideWithBG")]
		public bool CollideWithBG;
		
		[XmlAttribute("IgnoreFormationStartPosition")]
		public bool ignoreFormationStartPosition;
		
		[XmlAttribute("IsBoss")]
		public bool isBoss;
		
		[XmlAttribute("Ignore")]
		public bool ignore;
		
		/// <summary>
		/// Initialized to true so a ship whose XML omits Targetable stays targetable; every other
		/// flag here defaults to false.
		/// </summary>
		[XmlAttribute("Targetable")]
		public bool Targetable = true;
		
		[XmlAttribute("IgnoreBounce")]
		public bool IgnoreBounce;
		
		[XmlAttribute("Unpierceable")]
		public bool Unpierceable;
		
		[XmlAttribute("DontChargeBombOnHit")]
		public bool DontChargeBombOnHit;
		
		[XmlAttribute("DontAddPointsOnHit")]
		public bool DontAddPointsOnHit;
		
		[XmlElement("Prefab")]
		public string PrefabName;
		
		[XmlElement("BombWeapon")]
		public string BombWeapon;
		
		#region SCRIPTDEFS	
		[XmlElement("InAnimation")]
		public ShipScriptDef InAnimation;
		
		[XmlElement("OutAnimation")]
		public ShipScriptDef OutAnimation;
		
		[XmlElement("BombChargeAnimation")]
		public ShipScriptDef BombChargeAnimation;
		
		[XmlElement("Shooter")]
		public ShipScriptDef ShooterScript;
		
		[XmlElement("Mover")]
		public ShipScriptDef MoverScript;
		#endregion
		
		#region WEAPONS
		/// <summary>
		/// Each entry carries only a file name, not a loaded WeaponDef.
		/// </summary>
		[XmlArray("Weapons")]
		[XmlArrayItem("Weapon")]
		public WeaponDefRef[] weaponRefs;
		#endregion
		
		#region SHIELDS
		[XmlArray("Shields")]
		[XmlArrayItem("Shield")]
		public ShieldDefRef[] shieldRefs;
		#endregion
		
		#region ATTRIBUTES
		[XmlElement("Attributes")]
		public AttributeGroupDef attributes;
		
		[XmlElement("AttributeModifiers")]
		public AttributeModifierGroupDef[] attributeModifierArray;
		
		[XmlIgnore]
		protected List<AttributeModifierGroupDef> _attributeModifierGroupList;
		
		[XmlIgnore]
		public List<AttributeModifierGroupDef> attributeModifierGroupList
		{
			// On first read this copies attributeModifierArray into a new list, or makes an empty
			// list when the XML had no modifier groups, so callers never get null here. Later
			// reads return the same list, so edits to it persist on the shared def.
			get
			{
				if (_attributeModifierGroupList == null)
				{
					_attributeModifierGroupList = attributeModifierArray == null?new List<AttributeModifierGroupDef>():new List<AttributeModifierGroupDef>(attributeModifierArray);
				}
				
				return _attributeModifierGroupList;
			}
			
			set
			{
				// Replaces the list, but a dictionary already built by
				// GetAttributeModifiersGroupByID is not rebuilt, so groups set after the first
				// lookup are not found by ID.
				_attributeModifierGroupList = value;
			}
		}
		
		protected Dictionary<string,AttributeModifierGroupDef> _attributeModifiersGroups;
		#endregion
		
		
		[XmlElement("TextInfo")]
		public PlayerShipDefInfo Info;
		
		/// <summary>
		/// Indexes attributeModifierGroupList by ID on the first call and answers later calls from
		/// that dictionary. With two groups of the same ID, the later one in the list wins; an ID
		/// with no group gives null.
		/// </summary>
		public AttributeModifierGroupDef GetAttributeModifiersGroupByID(string groupID)
		{
			if (_attributeModifiersGroups == null)
			{
				_attributeModifiersGroups = new Dictionary<string, AttributeModifierGroupDef>();
				
				foreach (AttributeModifierGroupDef amgd in attributeModifierGroupList)
				{
					_attributeModifiersGroups[amgd.ID] = amgd;
				}
			}
			
			if (_attributeModifiersGroups.ContainsKey(groupID))
			{
				return _attributeModifiersGroups[groupID];
			}
			
			return null;
		}
		
		/// <summary>
		/// Resolves a ship def by name through JaltatoRetroDef.GetShipDef, so it returns the cached
		/// instance, loading and initializing it on first use.
		/// </summary>
		protected override StateScriptableObjectDef GetDefOfSameType(string defName)
		{
			return JaltatoRetroDef.Self.GetShipDef(defName);
		}
	}
	
	
	/// <summary>
	/// Adds no members; it lets XML whose root element is PlayerShipDef deserialize into the same
	/// fields.
	/// </summary>
	[XmlRoot("PlayerShipDef")]
	public class PlayerShipDef : GenericShipDef
	{
	}
	
	
	
		
	public class PlayerShipDefInfo
	{
		[XmlElement("FullName")]
		public string FullName;
		
		[XmlElement("Speed")]
		public string Speed;
		
		[XmlElement("Armor")]
		public string Armor;
		
		[XmlElement("Weapon")]
		public string Weapon;
		
		[XmlElement("Special")]
		public string Special;
	}
	
	public class WeaponDefRef
	{
		[XmlAttribute("Ref")]
		public string weaponDefFileName;
	}
	
	public class ShieldDefRef
	{
		[XmlAttribute("Ref")]
		public string shieldDefFileName;
	}
}
