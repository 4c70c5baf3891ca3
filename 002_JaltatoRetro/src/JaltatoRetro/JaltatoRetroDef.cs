/*
 * Loads and caches every kind of definition, one dictionary per kind, behind a lazily created
 * singleton. Each Get method turns the name into a trimmed lower-case key, loads the XML from a
 * Defs subfolder on a miss and returns the same instance afterwards; ships, waves and levels are
 * also initialized once before caching. When preloading is switched on, the constructor first
 * fills the caches from whole Resources folders, skipping files that fail. Level defs and their
 * raw text are keyed by full path under a level folder read from a text asset, and level names are
 * kept in ordered per-folder lists.
 */
using System.Linq;
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

namespace JaltatoRetro
{
	[XmlRoot]
	public class JaltatoRetroDef
	{
		protected JaltatoRetroConfig _config;
		
		protected string _levelFolder;
		
		protected Dictionary<string,WeaponDef> _weaponsByID = new Dictionary<string,WeaponDef>();
		
		protected Dictionary<string,BulletDef> _bulletsByID = new Dictionary<string, BulletDef>();
		
		protected Dictionary<string,GenericShipDef> _shipsByID = new Dictionary<string,GenericShipDef>();

		protected Dictionary<string,LevelDef> _levelsByID = new Dictionary<string,LevelDef>();

		protected Dictionary<string,WaveDef> _wavesByID = new Dictionary<string,WaveDef>();

		protected Dictionary<string,PowerUpDef> _powerUpsByID = new Dictionary<string,PowerUpDef>();
		
		protected Dictionary<string,ShieldDef> _shieldsByID = new Dictionary<string,ShieldDef>();
		
		protected Dictionary<string,IntroDef> _introsByID = new Dictionary<string,IntroDef>();
		
		protected Dictionary<string,string> _levelsPlainTextByID = new Dictionary<string,string>();

		/// <summary>
		/// Level names per folder, in the order AddLevelNameOfFolder first saw them; duplicates are
		/// not added.
		/// </summary>
		protected Dictionary<string,List<string>> _levelsNameByFolder = new Dictionary<string,List<string>>();
		
		private static JaltatoRetroDef _instance = null;

		public static JaltatoRetroDef Self
		{
			get
			{
				// Creates the instance on first access, so the first read of Self also runs
				// Preload.
				if (_instance == null)
				{
					_instance = new JaltatoRetroDef();
				}
				
				return _instance;
			}
		}
		
		public JaltatoRetroDef()
		{
			// Assigned before Preload, so any Self read during preloading gets this instance
			// instead of building a second one. Constructing another instance directly replaces
			// the singleton.
			_instance = this;
			
			Preload();
		}

		public JaltatoRetroConfig Config
		{
			get
			{
				// Loaded once on first access and kept, so edits to the returned object are seen
				// by every later caller.
				if (_config == null)
				{
					_config = XMLLoader.Self.Load<JaltatoRetroConfig>("Defs/definitions");
				}
				
				return _config;
			}
		}
		
		
		public void Preload()
		{
			if(JaltatoRetroGame.PRELOAD_DEFS)
			{
				// Each folder is loaded whole and parsed into its cache; a file that fails is
				// skipped, and the matching Get method loads it again on demand.
				Preload_Bullet(PreloadText("Defs/Bullets"));				
				Preload_Weapon(PreloadText("Defs/Weapons"));
				Preload_Ship(PreloadText("Defs/Ships"));
				Preload_Wave(PreloadText("Defs/Waves"));
				Preload_PowerUp(PreloadText("Defs/PowerUps"));
				Preload_Shield(PreloadText("Defs/Shields"));
				Preload_Intros(PreloadText("Defs/Intros"));
			}
		}
		
		
		public void Preload_Bullet(List<XMLTextAsset> xtas)
		{
			Debug.Log("PRELOAD BULLET");
			foreach(XMLTextAsset xta in xtas)
			{
				try 
				{
					// If parsing throws, the assignment never happens and the exception is
					// swallowed, so the bullet is simply not cached.
					_bulletsByID[xta.key] = XMLLoader.Self.LoadFromString<BulletDef>(xta.xmlString, xta.key);
				} 
				catch 
				{
					continue;
				}															
			}
		}
		
		public void Preload_Weapon(List<XMLTextAsset> xtas)
		{
			Debug.Log("PRELOAD WEAPON");
			foreach(XMLTextAsset xta in xtas)
			{
				try 
				{
					_weaponsByID[xta.key] = XMLLoader.Self.LoadFromString<WeaponDef>(xta.xmlString, xta.key);
				} 
				catch 
				{
					continue;
				}				
			}
		}
		
		public void Preload_Ship(List<XMLTextAsset> xtas)
		{
			Debug.Log("PRELOAD SHIP");
			foreach(XMLTextAsset xta in xtas)
			{
				try 
				{
					_shipsByID[xta.key] = XMLLoader.Self.LoadFromString<GenericShipDef>(xta.xmlString, xta.key);
					// A ship whose Initialize throws is dropped from the cache again in the catch
					// below, so GetShipDef loads it anew.
					_shipsByID[xta.key].Initialize();
				} 
				catch 
				{
					_shipsByID.Remove(xta.key);
					continue;
				}
			}
		}
		
		public void Preload_Wave(List<XMLTextAsset> xtas)
		{
			Debug.Log("PRELOAD WAVE");
			foreach(XMLTextAsset xta in xtas)
			{
				try 
				{
					_wavesByID[xta.key] = XMLLoader.Self.LoadFromString<WaveDef>(xta.xmlString, xta.key);
					// Initialize runs on the cached instance; if it throws, the catch removes that
					// entry so GetWaveDef will load it again.
					_wavesByID[xta.key].Initialize();
				} 
				catch 
				{
					Debug.Log("FUCKED WAVE!!!!!!!!!");
					_wavesByID.Remove(xta.key);
        				continue;
				}
			}
		}
		
		public void Preload_PowerUp(List<XMLTextAsset> xtas)
		{
			Debug.Log("PRELOAD POWERUP");
			foreach(XMLTextAsset xta in xtas)
			{
				try 
				{
					_powerUpsByID[xta.key] = XMLLoader.Self.LoadFromString<PowerUpDef>(xta.xmlString, xta.key);
				} 
				catch 
				{
					continue;
				}				
			}
		}
		
		public void Preload_Shield(List<XMLTextAsset> xtas)
		{
			Debug.Log("PRELOAD SHIELD");
			foreach(XMLTextAsset xta in xtas)
			{
				try 
				{
					_shieldsByID[xta.key] = XMLLoader.Self.LoadFromString<ShieldDef>(xta.xmlString, xta.key);					
				} 
				catch 
				{
					continue;
				}				
			}
		}
		
		public void Preload_Intros(List<XMLTextAsset> xtas)
		{
			Debug.Log("PRELOAD INTROS");
			foreach(XMLTextAsset xta in xtas)
			{
				try 
				{
					_introsByID[xta.key] = XMLLoader.Self.LoadFromString<IntroDef>(xta.xmlString, xta.key);					
				} 
				catch 
				{
					continue;
				}				
			}
		}
		
		public List<XMLTextAsset> PreloadText(string path)
		{
			Debug.Log("PRELOAD TEXT: "+path);
			
			// Loads every TextAsset under the Resources path and uses the lower-cased asset name
			// as key, matching the key a Get method builds from a bare file name: asset Boss1
			// under Defs/Ships gives "boss1", the same as GetShipDef("Boss1").
			UnityEngine.Object[] objs = Resources.LoadAll(path, typeof(TextAsset));
			List<XMLTextAsset> xtas = new List<XMLTextAsset>();
			
			foreach(UnityEngine.Object obj in objs)
			{
				TextAsset txt = (TextAsset)obj;
				XMLTextAsset xt = new XMLTextAsset(txt.name.ToLower(), path, txt.text);
				xtas.Add(xt);
			}
			return xtas;
		}
		
		public WeaponDef GetWeaponDef(string weaponDefFile)
		{
			// The key is trimmed and lower-cased, but the load path keeps the name as given, so "
			// Laser" and "laser" share one cache entry while a miss loads the exact spelling.
			string key = weaponDefFile.Trim().ToLower();
			
			if (!_weaponsByID.ContainsKey(key))
			{
				WeaponDef newDef = XMLLoader.Self.Load<WeaponDef>("Defs/Weapons/"+weaponDefFile);
				
				_weaponsByID[key] = newDef;
			}

			return _weaponsByID[key];
		}
		
		public BulletDef GetBulletDef(string bulletDefFile)
		{
            string key = bulletDefFile.Trim().ToLower();
			
			if (!_bulletsByID.ContainsKey(key))
			{
				BulletDef newDef = XMLLoader.Self.Load<BulletDef>("Defs/Bullets/" + bulletDefFile);
				
				_bulletsByID[key] = newDef;
			}
			
			return _bulletsByID[key];
		}
		
		public GenericShipDef GetShipDef(string shipDefFile)
		{			
			string key = shipDefFile.Trim().ToLower();
			
			if (!_shipsByID.ContainsKey(key))
			{
				GenericShipDef newDef = XMLLoader.Self.Load<GenericShipDef>("Defs/Ships/"+shipDefFile);
				// Initialized before caching, so every cached ship def has had Initialize run; if
				// it throws, nothing is cached.
				newDef.Initialize();
				
				_shipsByID[key] = newDef;
			}
			
			return _shipsByID[key];
		}
		
		public WaveDef GetWaveDef(string waveDefFile)
		{	
			string key = waveDefFile.Trim().ToLower();
			
			if (!_wavesByID.ContainsKey(key))
			{
				WaveDef newDef = XMLLoader.Self.Load<WaveDef>("Defs/Waves/"+waveDefFile);
				newDef.Initialize();
				_wavesByID[key] = newDef;
			}
			
			return _wavesByID[key];
		}
		
		public PowerUpDef GetPowerUpDef(string powerupDefFile)
		{
			string key = powerupDefFile.Trim().ToLower();
			
			if (!_powerUpsByID.ContainsKey(key))
			{
				PowerUpDef newDef = XMLLoader.Self.Load<PowerUpDef>("Defs/PowerUps/"+powerupDefFile);
				
				_powerUpsByID[key] = newDef;
			}
			
			return _powerUpsByID[key];
		}
		
		public ShieldDef GetShieldDef(string shieldDefFile)
		{
			string key = shieldDefFile.Trim().ToLower();
			
			if (!_shieldsByID.ContainsKey(key))
			{
				ShieldDef newDef = XMLLoader.Self.Load<ShieldDef>("Defs/Shields/"+shieldDefFile);
				
				_shieldsByID[key] = newDef;
			}
			
			return _shieldsByID[key];
		}
		
		public IntroDef GetIntroDef(string introDefFile)
		{	
			// A null or empty name yields a fresh one-step placeholder def with a fixed image and
			// text, built on each call and never cached.
			if (string.IsNullOrEmpty(introDefFile))
			{
				IntroDef newDef = new IntroDef();
				newDef.steps = new IntroStep[1];
				newDef.steps[0] = new IntroStep();
				newDef.steps[0].Image = "beenzza";
				newDef.steps[0].Text = "/!\\ Con il nuovo sistema di INTRO nella definizione del livello non serve pi?? l'attributo 'Descriptions' e va sostituito con l'attributo 'Intro' valorizzato con il nome di un file di definizione di un intro (vedi sotto Defs/Intros/)";
				return newDef;
			}
			
			string key = introDefFile.Trim().ToLower();
			
			if (!_introsByID.ContainsKey(key))
			{
				IntroDef newDef = XMLLoader.Self.Load<IntroDef>("Defs/Intros/"+introDefFile);
				
				_introsByID[key] = newDef;
			}
			
			return _introsByID[key];
		}
		
		public LevelDef GetLevelDef(string levelDefFile)
		{
			// Keyed by the full resource path including the current level folder, without trimming
			// or lower-casing, so the same level in two folders gets two entries and the name's
			// case matters.
			string key = "Defs/Levels/"+GetLevelFolder()+"/"+levelDefFile;
			
			if (!_levelsByID.ContainsKey(key))
			{
				LevelDef newDef = XMLLoader.Self.Load<LevelDef>(key);
				// Initialize runs before caching; a throw leaves nothing cached.
				newDef.Initialize();
				
				_levelsByID[key] = newDef;
			}
			
			return _levelsByID[key];
		}
		
		public string GetLevelPlainTextAsset(string levelDefFile)
		{
			string key = "Defs/Levels/"+GetLevelFolder()+"/"+levelDefFile;
			
			if (!_levelsPlainTextByID.ContainsKey(key))
			{
				// Caches the raw text separately from the parsed LevelDef, under the same
				// full-path key.
				string plainText = XMLLoader.Self.LoadPlainText(key);
				
				_levelsPlainTextByID[key] = plainText;
			}
			
			return _levelsPlainTextByID[key];
		}

		public void AddLevelNameOfFolder(string folderName, string name)
		{
			if (!_levelsNameByFolder.ContainsKey(folderName))
			{
				_levelsNameByFolder[folderName] = new List<string>();
			}
			
			if (!_levelsNameByFolder[folderName].Contains(name))
			{
				_levelsNameByFolder[folderName].Add(name);
			}
		}
		
		/// <summary>
		/// Returns the name after the given one in the folder's list. An unknown folder gets an
		/// empty list; an unknown name gives IndexOf -1, so the first name is returned. The caller
		/// must not pass the last name, which has no successor.
		/// </summary>
		public string GetNextLevelName(string folderName, string name)
		{
			if (!_levelsNameByFolder.ContainsKey(folderName))
			{
				_levelsNameByFolder[folderName] = new List<string>();
			}

			int nameIndex = _levelsNameByFolder[folderName].IndexOf(name);
			
			return _levelsNameByFolder[folderName][nameIndex+1];
		}
		
		public string GetLevelFolder()
		{
			// Read from the Defs/Levels/LevelFolder text asset on first use; SetLevelFolder
			// overrides it, and setting null or empty makes the next call read the asset again.
			if (string.IsNullOrEmpty(_levelFolder))
			{
				TextAsset levelFolderText = Resources.Load("Defs/Levels/"+"LevelFolder") as TextAsset;
				_levelFolder = levelFolderText.text.Trim();
			}
			
			return _levelFolder;
		}
		
		public void SetLevelFolder(string levelFolder)
		{
			// Changes the keys GetLevelDef and GetLevelPlainTextAsset use from now on; entries
			// cached under the old folder stay.
			_levelFolder = levelFolder;
		}
		
		/// <summary>
		/// Finds the first Title="..." in the raw level text by plain string search, not XML
		/// parsing. For &lt;Level Title="Moon"&gt; the match is at 7, the cut starts at 14, and the
		/// closing quote sits at 4 in the rest, giving "Moon". Null text, a match at index 0 or an
		/// empty title return defaultTitle.
		/// </summary>
		public string GetLevelTitle(string levelTextAssetString, string defaultTitle)
		{
			string levelTextAssetString_ = levelTextAssetString;
			
			if (levelTextAssetString_ != null)
			{
				string titleStartTagInLevelDef = "Title=\"";
				
				int startIndex = levelTextAssetString_.IndexOf(titleStartTagInLevelDef);
				
				if (startIndex > 0)
				{
					startIndex += titleStartTagInLevelDef.Length;
					
					levelTextAssetString_ = levelTextAssetString_.Substring(startIndex);
					
					string titleEndTagInLevelDef = "\"";
					
					int endIndex = levelTextAssetString_.IndexOf(titleEndTagInLevelDef);
					
					if (endIndex > 0)
					{
						string title = levelTextAssetString_.Substring(0, endIndex);
						
						return title;
					}
				}
			}
			
			return defaultTitle;
		}
	}
	
	/// <summary>
	/// Pairs a lower-cased asset name with its folder path and raw XML, as produced by PreloadText.
	/// </summary>
	public class XMLTextAsset
	{
		public string key;
		public string path;
		public string xmlString;
		
		public XMLTextAsset(string key_, string path_, string xmlString_)
		{
			key = key_;
			path = path_;
			xmlString = xmlString_;
		}
	}
}
