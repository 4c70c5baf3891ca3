using System.Collections.Generic;
using System.Xml.Serialization;

namespace JaltatoRetro
{
	/// <summary>
	/// Power-up definition: what it looks like, what picking it gives (attribute modifiers,
	/// weapons, shields, ramps, trail ships) and how long it stays.
	/// </summary>
	[XmlType("PowerUpDef")]
	public class PowerUpDef
	{
		[XmlAttribute("Prefab")]
		public string prefabName;
		
		[XmlAttribute("SpawnGfx")]
		public string SpawnGfx;
		
		[XmlAttribute("ExplosionGfx")]
		public string ExplosionGfx;
		
		[XmlAttribute("PickGfx")]
		public string PickGfx;
		
		[XmlAttribute("PickSfx")]
		public string PickSfx;
		
		/// <summary>
		/// Localisation key of the text shown on pick.
		/// </summary>
		[XmlAttribute("Message")]
		public string Message;
		
		/// <summary>
		/// Within this distance the power-up moves toward the player.
		/// </summary>
		[XmlAttribute("FollowDistance")]
		public float followDistance;
		
		/// <summary>
		/// Lifetime in seconds; zero or less means it stays until picked.
		/// </summary>
		[XmlAttribute("Duration")]
		public float Duration;
		
		[XmlIgnore]
		public bool hasDuration { get { return Duration > 0; } }
		
		[XmlAttribute("DestroyOnHit")]
		public bool destroyOnHit = true;
		
		/// <summary>
		/// Comma-separated ship defs that join the player's trail on pick.
		/// </summary>
		[XmlAttribute("SpawnShips")]
		public string SpawnShips;
		
		[XmlArray("Weapons")]
		[XmlArrayItem("Weapon")]
		public WeaponDefRef[] weaponRefs;
		
		[XmlArray("Shields")]
		[XmlArrayItem("Shield")]
		public ShieldDefRef[] shieldRefs;
		
		[XmlArray("Ramps")]
		[XmlArrayItem("Ramp")]
		public PowerUpRampDef[] ramps;
		
		[XmlElement("AttributeModifiers")]
		public AttributeModifierGroupDef[] attributeModifierArray;
		
		/// <summary>
		/// Unknown IDs return null; with duplicate IDs the last group wins.
		/// </summary>
		public AttributeModifierGroupDef GetAttributeModifiersGroupByID(string groupID)
		{
			return AttributeModifierGroupDef.FindByID(attributeModifierArray, groupID);
		}
		
		/// <summary>
		/// One of the power-ups listed in the configuration's RandomPowerUps.
		/// </summary>
		public static string GetRandom()
		{
			string[] names = JaltatoRetroDef.Self.Config.RandomPowerUps;
			
			return names[UnityEngine.Random.Range(0, names.Length)].Trim();
		}
		
		/// <summary>
		/// One of the names of a "|"-separated list, for example "shield|doubleshoot".
		/// </summary>
		public static string GetRandomFrom(string namesString)
		{
			string[] names = namesString.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
			
			return names[UnityEngine.Random.Range(0, names.Length)].Trim();
		}
	}
	
	/// <summary>
	/// Power-ups given on the n-th pick of the same ramp by a ship whose ID is ShipID ("*" = any).
	/// </summary>
	public class PowerUpRampDef
	{
		[XmlAttribute("ID")]
		public string RampID;
		
		[XmlAttribute("Ship")]
		public string ShipID = "*";
		
		[XmlElement("Level")]
		public PowerUpLevelDef[] levels;
		
		[XmlIgnore]
		protected Dictionary<int, List<PowerUpLevelDef>> _levelsByID;
		
		/// <summary>
		/// Levels grouped by their pick count, built once on first read.
		/// </summary>
		[XmlIgnore]
		public Dictionary<int, List<PowerUpLevelDef>> levelsByID
		{
			get
			{
				if (_levelsByID == null)
				{
					_levelsByID = new Dictionary<int, List<PowerUpLevelDef>>();
					
					if (levels != null)
					{
						foreach (PowerUpLevelDef level in levels)
						{
							if (!_levelsByID.ContainsKey(level.Level))
							{
								_levelsByID[level.Level] = new List<PowerUpLevelDef>();
							}
							_levelsByID[level.Level].Add(level);
						}
					}
				}
				
				return _levelsByID;
			}
		}
	}
	
	public class PowerUpLevelDef
	{
		[XmlAttribute("Count")]
		public int Level;
		
		[XmlAttribute("PowerUp")]
		public string PowerUpDefName;
	}
}
