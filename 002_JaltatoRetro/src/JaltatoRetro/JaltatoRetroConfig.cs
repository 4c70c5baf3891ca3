/*
 * Holds global game settings deserialized from one XML document, with nested types for options,
 * files to preload with bullet pool sizes, and difficulty levels. Several lists are stored as
 * single comma-separated strings and split by read-only properties that XmlIgnore keeps out of
 * serialization.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace JaltatoRetro
{
	/// <summary>
	/// Global game settings, read from Defs/definitions by JaltatoRetroDef.Config.
	/// </summary>
	[XmlRoot]
	 public class JaltatoRetroConfig
	{
		
		[XmlElement("AccuracyMultiplierFactorOnScore")]
		public float AccuracyMultiplierFactorOnScore;
		
		[XmlElement("TimeMultiplierFactorOnScore")]
		public float TimeMultiplierFactorOnScore;
		
		[XmlElement("UnscarredFactorOnScore")]
		public float UnscarredFactorOnScore;
		
		[XmlElement("BombChargeOnPointMultiplier")]
		public float BombChargeOnPointMultiplier;
		
		[XmlElement("BombChargeOnNumberOfBomb")]
		public float BombChargeOnNumberOfBomb;
		
		[XmlElement("BombMaxNumber")]
		public float BombMaxNumber;
		
		[XmlElement("StartLevelName")]
		public string StartLevelName;
		
		
		[XmlElement("StartLifeQty")]
		public float StartLifeQty;


		[XmlElement("InputPC")]
		public string InputPC;

		[XmlElement("InputiPad")]
		public string InputiPad;

		[XmlElement("InputiPhone")]
		public string InputiPhone;


		[XmlElement("PlayerShips")]
		public string PlayerShipsString;
		
		/// <summary>
		/// Splits on commas at each read and returns a new array; entries are not trimmed, so "a,
		/// b" gives "a" and " b". The element must be present, since a null string cannot be split.
		/// </summary>
		[XmlIgnore]
		public string[] PlayerShips
		{
			get
			{
				return PlayerShipsString.Split(',');
			}
		}
		
		[XmlElement("RandomPowerUps")]
		public string RandomPowerUpsString;

		/// <summary>
		/// Same splitting as PlayerShips: a new, untrimmed array on each read.
		/// </summary>
		[XmlIgnore]
		public string[] RandomPowerUps
		{
			get
			{
				return RandomPowerUpsString.Split(',');
			}
		}
		
		[XmlElement("GameModes")]
		public string GamesModesString;
		
		[XmlIgnore]
		public string[] GamesModes
		{
			get
			{
				return GamesModesString.Split(',');
			}
		}
		
		[XmlElement("LeaderBoardsRing")]
		public string LeaderBoardsRingString;
		
		[XmlIgnore]
		public string[] LeaderBoardsRing
		{
			get
			{
				return LeaderBoardsRingString.Split(',');
			}
		}
		
		[XmlElement("LevelLockEnabled")]
		public bool LevelLockEnabled;
		
		[XmlElement("UnlockedLevelAtStart")]
		public string UnlockedLevelAtStart;
		
		[XmlElement("RespawnDelay")]
		public float RespawnDelay;
			
		[XmlElement("Options")]
		public JaltatoRetroOptions Options;		
		[XmlElement("DefsToPreload")]
		public JaltatoRetroPreloadList DefsToPreload;
		
		/// <summary>
		/// Indexed by OptionsManager.difficulty in JaltatoRetroOptions.currentDifficulty, so the
		/// order of the XML entries sets the difficulty index.
		/// </summary>
		[XmlArray("DifficultyLevels")]
		[XmlArrayItem("DifficultyLevel")]
		public DifficultyLevelDef[] DifficultyLevelsDefs;
		
		[XmlElement("DifficultyDefault")]
		public int DifficultyDefault;
	}
	
	
	[XmlType("DefsToPreload")]
	public class JaltatoRetroPreloadList
	{
		/// <summary>
		/// Each list is an XML array whose items hold one file name as text.
		/// </summary>
		[XmlArray("Bullets")]
		[XmlArrayItem("FileToPreload")]
		public FileToPreload[] Bullets;
		
		[XmlArray("PowerUps")]
		[XmlArrayItem("FileToPreload")]
		public FileToPreload[] PowerUps;
		
		[XmlArray("Ships")]
		[XmlArrayItem("FileToPreload")]
		public FileToPreload[] Ships;
		
		[XmlArray("Waves")]
		[XmlArrayItem("FileToPreload")]
		public FileToPreload[] Waves;
		
		[XmlArray("Weapons")]
		[XmlArrayItem("FileToPreload")]
		public FileToPreload[] Weapons;
		
		[XmlArray("BulletPools")]
		[XmlArrayItem("PoolDef")]
		public PoolDef[] BulletPools;
	}
	
	public class FileToPreload
	{
		/// <summary>
		/// XmlText makes the element's inner text the file name, as in
		/// &lt;FileToPreload&gt;name&lt;/FileToPreload&gt;.
		/// </summary>
		[XmlText]
		public string fileName;
	}
	
	public class PoolDef
	{
		[XmlText]
		public string className;
		
		/// <summary>
		/// Kept as a string, so the instance count has to be parsed by whoever reads it.
		/// </summary>
		[XmlAttribute]
		public string NumberOfInstance;
	}
	
	
	public class DifficultyLevelDef
	{
		[XmlElement("ID")]
		public string ID;
		
		[XmlElement("Name")]
		public string Name;

		[XmlElement("DamageMultiplier")]
		public float DamageMultiplier;
		
		[XmlElement("BadgeMultiplier")]
		public float BadgeMultiplier;
		
		[XmlElement("LifeUpPointsNumberTrigger")]
		public float LifeUpPointsNumberTrigger;
		
		[XmlElement("ResetPowerUps")]
		public bool ResetPowerUps;
			
		/// <summary>
		/// XmlSerializer runs the default constructor, so these initializers give 1 when the
		/// element is missing, unlike the other numeric fields here, which fall back to 0.
		/// </summary>
		[XmlElement("PlayerDamageMultiplier")]
		public float PlayerDamageMultiplier = 1;

        [XmlElement("EnemyShootingFrequencyModifier")]
		public float EnemyShootingFrequencyModifier = 1;
		
		[XmlElement("RespawnMode")]
		public int RespawnMode;
	}

}
