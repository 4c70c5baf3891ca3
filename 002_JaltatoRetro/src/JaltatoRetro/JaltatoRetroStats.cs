/*
 * Keeps player statistics at three scopes, plus badge scoring, behind the lazily created singleton
 * Self. Level stats are the current ship's attributes and match stats are the player's global
 * attributes. Both are looked up through JaltatoRetroGame.current on every access. Global stats
 * belong to this object and are saved in player prefs. Construction registers the badges and
 * achievements, loads their icons and loads the saved global stats. Other methods rescore level
 * points through the badges, copy stats from one scope to another, keep a comma-separated list of
 * unlocked levels, and save or load per-level power-up state under keys built from the level name
 * and ship ID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



namespace JaltatoRetro
{
	public class JaltatoRetroStats  
	{	
		#region Singleton 
		/// <summary>
		/// The first access runs the constructor, which loads every badge icon and the saved global
		/// stats.
		/// </summary>
		public static JaltatoRetroStats Self
		{
			get
			{
				if (_instance==null)
				{
					_instance=new JaltatoRetroStats();
				}
				return _instance;
			}
		}
		
		private const string LOCKCSV_PLAYERPREFSNAME="LevelUnlocked"; 
		protected static JaltatoRetroStats _instance=null;
		#endregion Singleton
		
		#region Instance Methods
		
		public JaltatoRetroStats():base()
		{
			InitBadges();
			InitAchievements();
			
			LoadGlobalStats();
		}
		
		
		#region Attribute Methods
		protected	AttributesGroupLogic _globalAttributes=new AttributesGroupLogic();
		/// <summary>
		/// When there is no player or ship, a new empty group is returned on every access, so
		/// writes through it are lost. JaltatoRetroGame.current and its logic are dereferenced
		/// without a check, so both must exist.
		/// </summary>
		protected AttributesGroupLogic _levelAttributes
		{
			get
			{
				if (JaltatoRetroGame.current.logic.player==null)
				{
					return new AttributesGroupLogic();
				}
				if (JaltatoRetroGame.current.logic.player.ship==null)
				{
					return new AttributesGroupLogic();
				}
				return JaltatoRetroGame.current.logic.player.ship.attributes; 
			}
		}
		/// <summary>
		/// Same fallback as _levelAttributes, but it only needs a player, not a ship.
		/// </summary>
		protected AttributesGroupLogic _matchAttributes
		{
			get
			{
				if (JaltatoRetroGame.current.logic.player==null)
				{
					return new AttributesGroupLogic();
				}
				return JaltatoRetroGame.current.logic.player.globalAttributes;
			}
		}
		
		public  		void dumpGlobalStats()
		{
			Debug.Log(_globalAttributes.ToString());
		}
		public AttributeLogic GetLevelStat(string name) 
		{	
			return _levelAttributes.GetAttribute(name);
		
		}	
		public AttributeLogic GetMatchStat(string name) 
		{	
			return _matchAttributes.GetAttribute(name);
		}	
		public AttributeLogic GetGlobalStat(string name) 
		{	
			return _globalAttributes.GetAttribute(name);
		}	
		/// <summary>
		/// Adds to the current value in place. For example, Points at 100 with 25 added becomes
		/// 125.
		/// </summary>
		public 		void LevelStatAdd(string attributeName,float valueToAdd) 
		{	
			GetLevelStat(attributeName).floatValue+=valueToAdd;
		}	
	
		#endregion
		#region Save / Load
		protected string _playerPrefsKey="GlobalAttributes";
		public void SaveGlobalStats()
		{
			EvilLogger.log("JaltatoRetroState.SaveGlobalStats:start",LogMode.warning);
			EvilPlayerPrefs.SetString(_playerPrefsKey,_globalAttributes.Serialize());
			EvilLogger.log("JaltatoRetroState.SaveGlobalStats:end",LogMode.warning);
		} 		
		/// <summary>
		/// Replaces the global group from the stored string and is called once by the constructor.
		/// </summary>
		public void LoadGlobalStats()
		{
			
			
			EvilLogger.log("JaltatoRetroState.LoadGlobalStats:start",LogMode.warning);
			
			_globalAttributes.Unserialize(	EvilPlayerPrefs.GetString(_playerPrefsKey));
			
			
			EvilLogger.log("JaltatoRetroState.LoadGlobalStats:end",LogMode.warning);
		}
		#endregion
		#region Achievements
		//BADGES...
		public List<JaltatoRetroBadgeLogic> _badgesSum=new List<JaltatoRetroBadgeLogic>();
		/// <summary>
		/// _badgesSum holds additive badges and _badgesMul multiplier badges. ProcessBadges uses
		/// membership in _badgesMul to tell when the additive phase has ended.
		/// </summary>
		public List<JaltatoRetroBadgeLogic> _badgesMul=new List<JaltatoRetroBadgeLogic>();
		/// <summary>
		/// The badges whose Check passed in the last ProcessBadges call. The list is rebuilt on
		/// each call and feeds GetBadgeIcons.
		/// </summary>
		protected List<JaltatoRetroBadgeLogic> _procressedAndChecked=new List<JaltatoRetroBadgeLogic>();
		public List<JaltatoRetroBadgeLogic> _achievements=new List<JaltatoRetroBadgeLogic>();
		
		/// <summary>
		/// Keyed by badge or achievement class name, plus extra IDs such as "Completion_L1" that
		/// map to achievement textures.
		/// </summary>
		public Dictionary<string,Texture2D> badgesIcons=new Dictionary<string, Texture2D>();
		protected void InitAchievements()
		{
			
			_achievements.Add(new Achievement_Killer_L1());
			_achievements.Add(new Achievement_Killer_L2());
			_achievements.Add(new Achievement_Killer_L3());
			
			_achievements.Add(new Achievement_Absorber_L1());
			_achievements.Add(new Achievement_Absorber_L2());
			_achievements.Add(new Achievement_Absorber_L3());
			
			_achievements.Add(new Achievement_LuchaLibre_L1());
			_achievements.Add(new Achievement_LuchaLibre_L2());
			_achievements.Add(new Achievement_LuchaLibre_L3());
			
			_achievements.Add(new Achievement_Gunner_L1());
			_achievements.Add(new Achievement_Gunner_L2());
			_achievements.Add(new Achievement_Gunner_L3());
			
			
			_achievements.Add(new Achievement_PowerHouse_L1());
			_achievements.Add(new Achievement_PowerHouse_L2());
			_achievements.Add(new Achievement_PowerHouse_L3());
			
			
			_achievements.Add(new Achievement_Resilient_L1());
			_achievements.Add(new Achievement_Resilient_L2());
			_achievements.Add(new Achievement_Resilient_L3());
			
			
			_achievements.Add(new Achievement_Ballistic());
			
			
			
			loadAchievementsTextures();
			
			
			
			loadAchievementExtraTexture ("Completion_L1","Achievement_Tourist");
			loadAchievementExtraTexture ("Completion_L2","Achievement_YoungGun");
			loadAchievementExtraTexture ("Completion_L3","Achievement_Arcade");
			loadAchievementExtraTexture ("Completion_L4","Achievement_Pure");
			
			
			loadAchievementExtraTexture ("Completion_Dart","Achievement_RoastedAbruzzeseSkewer");
			loadAchievementExtraTexture ("Completion_Wasp","Achievement_InsectMan");
			loadAchievementExtraTexture ("Completion_Mule","Achievement_HeavyDuty");
			
			
			
			
		}
			
		/// <summary>
		/// All additive badges are added before the multiplier badges. GetAllBadges keeps this
		/// order, and ProcessBadges depends on it.
		/// </summary>
		protected void InitBadges()
		{
			
			
			_badgesSum.Add(new Badge_Resilient_L1());
			
			_badgesSum.Add(new Badge_Resilient_L2());
			
			_badgesSum.Add(new Badge_Resilient_L3());
			
			_badgesSum.Add(new Badge_ComboMaster_L1());
			
			_badgesSum.Add(new Badge_ComboMaster_L2());
			
			_badgesSum.Add(new Badge_ComboMaster_L3());
			
			_badgesSum.Add(new Badge_Killer_L1());
			
			_badgesSum.Add(new Badge_Killer_L2());
			
			_badgesSum.Add(new Badge_Killer_L3());
			
			_badgesSum.Add(new Badge_Absorber_L1());
			
			_badgesSum.Add(new Badge_Absorber_L2());
			
			_badgesSum.Add(new Badge_Absorber_L3());
			
			_badgesSum.Add(new Badge_LuchaLibre_L1());
			
			_badgesSum.Add(new Badge_LuchaLibre_L2());
			
			_badgesSum.Add(new Badge_LuchaLibre_L3());
			
			_badgesSum.Add(new Badge_BulletKiller_L1());
			_badgesSum.Add(new Badge_BulletKiller_L2());
			_badgesSum.Add(new Badge_BulletKiller_L3());
			
			
			
			_badgesSum.Add(new Badge_PowerHouse_L1());
			_badgesSum.Add(new Badge_PowerHouse_L2());
			_badgesSum.Add(new Badge_PowerHouse_L3());
			
			_badgesSum.Add(new Badge_MinorDodgyDancer_L1());
			_badgesSum.Add(new Badge_MinorDodgyDancer_L2());
			_badgesSum.Add(new Badge_MinorDodgyDancer_L3());
			
			
			_badgesSum.Add(new Badge_Gunner_L1());
			_badgesSum.Add(new Badge_Gunner_L2());
			_badgesSum.Add(new Badge_Gunner_L3());
			
			_badgesSum.Add(new Badge_Overload_L1());
			_badgesSum.Add(new Badge_Overload_L2());
			_badgesSum.Add(new Badge_Overload_L3());
			
			
			_badgesSum.Add(new Badge_Megablast_L1());
			_badgesSum.Add(new Badge_Megablast_L2());
			_badgesSum.Add(new Badge_Megablast_L3());
			
			
			_badgesMul.Add(new Badge_DodgyDancer());
			_badgesMul.Add(new Badge_ArcadeMaster());
			
			
			_badgesMul.Add(new Badge_Difficulty_0());
			_badgesMul.Add(new Badge_Difficulty_1());
			_badgesMul.Add(new Badge_Difficulty_2());
			_badgesMul.Add(new Badge_Difficulty_3());
			_badgesMul.Add(new Badge_TimeOut());
			
			loadBadgeTextures();
			
		}
		/// <summary>
		/// Each icon loads from "Badge/" plus the class name, and a repeated class name overwrites
		/// its earlier entry.
		/// </summary>
		public void loadBadgeTextures()
		{
			foreach (JaltatoRetroBadgeLogic b in _badgesSum)
			{
				Texture2D badgeIcon=ResourcesManager.Self.LoadGUITexture("Badge/"+b.GetType().Name);
				
				badgesIcons[b.GetType().Name]=badgeIcon;
			}
			foreach (JaltatoRetroBadgeLogic b in _badgesMul)
			{
				Texture2D badgeIcon=ResourcesManager.Self.LoadGUITexture("Badge/"+b.GetType().Name);
				
				badgesIcons[b.GetType().Name]=badgeIcon;
			}
			
		}
		public void loadAchievementsTextures()
		{
			foreach (JaltatoRetroBadgeLogic b in _achievements)
			{
				Texture2D badgeIcon=ResourcesManager.Self.LoadGUITexture("Achievements/"+b.GetType().Name);
				
				badgesIcons[b.GetType().Name]=badgeIcon;
			}
			
		}
		/// <summary>
		/// Stores the texture under an ID that is not a class name, so completion entries can share
		/// the icon dictionary.
		/// </summary>
		public void loadAchievementExtraTexture(string id,string textureName)
		{
			Texture2D i=ResourcesManager.Self.LoadGUITexture("Achievements/"+textureName);
			badgesIcons[id]=i;
		}
		
		
		
		// Apply all earn badges
		public void ProcessBadges()
		{
			// Processing order is every additive badge, then every multiplier badge. Achievement
			// entries are skipped.
			_procressedAndChecked=new List<JaltatoRetroBadgeLogic>();
			float level_points=GetLevelStat("Points").floatValue;
														
			List<JaltatoRetroBadgeLogic> badges=GetAllBadges();
			
			
			
			// LASTSUM and LASTMUL are static, shared running values that each badge's Compute can
			// read and change. They are reset here before every run.
			JaltatoRetroBadgeLogic.LASTSUM=0;
			JaltatoRetroBadgeLogic.LASTMUL=1;
			
			
			foreach (JaltatoRetroBadgeLogic badge in badges)
			{
				if (badge.achievement)
				{
					continue;
				}
			
				// The first multiplier badge to find LASTSUM still at 0 seeds it with the points
				// reached so far and sets the multiplier back to 1.
				if (_badgesMul.Contains(badge) && JaltatoRetroBadgeLogic.LASTSUM == 0)
				{
					JaltatoRetroBadgeLogic.LASTSUM=level_points;
					JaltatoRetroBadgeLogic.LASTMUL=1;
					
				}
				// Only badges whose Check passes change the points, are recorded in metrics and
				// get an icon.
				if (badge.Check())
				{
					level_points=badge.Compute(level_points);
					
					JaltatoRetroGame.current.logic.metrics.PlayerEarnBadge(badge.GetType().Name);
					
					
					_procressedAndChecked.Add(badge);
				}
				
				
			}
			// The final score comes only from the shared values, not from the running
			// level_points. For example, LASTSUM 1000 with LASTMUL 1.5 stores 1500 Points.
			level_points = JaltatoRetroBadgeLogic.LASTSUM* JaltatoRetroBadgeLogic.LASTMUL ;
			GetLevelStat("Points").SetFloat(level_points);

		}
		
		/// <summary>
		/// Returns an empty list until ProcessBadges has run once.
		/// </summary>
		public List<BadgeIcon> GetBadgeIcons()
		{
			List<BadgeIcon> ret=new List<BadgeIcon>();
			foreach (JaltatoRetroBadgeLogic b in _procressedAndChecked)
			{
				ret.Add(BadgeIcon.Create(b));
			}
			
			return ret;
		}
		
		/// <summary>
		/// A new list on each call, with additive badges first and multiplier badges after.
		/// </summary>
		public List<JaltatoRetroBadgeLogic> GetAllBadges()
		{
			List<JaltatoRetroBadgeLogic> ret=new List<JaltatoRetroBadgeLogic>();
			ret.AddRange(_badgesSum);
			ret.AddRange(_badgesMul);
			
			return ret;
		}
		#endregion
		
		
		#region Facilitators
		
		/// <summary>
		/// These methods move stats from level to match, match to global, or level to global. The
		/// Adding variants call CopyFromAddingFloatValues instead of CopyFrom.
		/// </summary>
		public void DumpLevelStatsToMatchStats()
		{
			_matchAttributes.CopyFrom(_levelAttributes);
		}
		public void DumpLevelStatsToMatchStatsAdding()
		{
			_matchAttributes.CopyFromAddingFloatValues(_levelAttributes);
		}
		
		public void DumpMatchStatsToGlobalStats()
		{
			_globalAttributes.CopyFrom(_matchAttributes);
		}
		public void DumpMatchStatsToGlobalStatsAdding()
		{
			_globalAttributes.CopyFromAddingFloatValues(_matchAttributes);
		}
		
		public void DumpLevelStatsToGlobalStatsAdding()
		{
			_globalAttributes.CopyFromAddingFloatValues(_levelAttributes);
		}
		
		
		
		/// <summary>
		/// Restores Health and Speed to their defaults and zeroes the modifiers and per-level
		/// counters. RetroStyle is set to 0 for the "MODERN" camera and 1 otherwise. LifeNumber and
		/// BombNumber are left unchanged. With no player or ship, every write goes to a discarded
		/// group.
		/// </summary>
		public void SetUpPlayerShipAttributesForNextLevel()
		{
			
						
			AttributesGroupLogic levelAttributes=_levelAttributes;
			
			
			
			levelAttributes.GetAttribute("Health").RevertToDef();
			levelAttributes.GetAttribute("Speed").RevertToDef();
			
			levelAttributes.GetAttribute("DamageReduction").floatValue=0;
			levelAttributes.GetAttribute("PointsMultiplier").floatValue=0;
			levelAttributes.GetAttribute("AccuracyMultiplier").floatValue=0;
			
			levelAttributes.GetAttribute("FX_white").floatValue=0;
			
		
			/// RESTART
			levelAttributes.GetAttribute("PlayerBombsFired").floatValue=0;
			levelAttributes.GetAttribute("PlayerBulletsFired").floatValue=0;
			
			levelAttributes.GetAttribute("PlayerBombsCharged").floatValue=0;
			
			levelAttributes.GetAttribute("PlayerBodyHits").floatValue=0;
			levelAttributes.GetAttribute("PlayerBombsHits").floatValue=0;
			levelAttributes.GetAttribute("PlayerBulletsHits").floatValue=0;
			
			levelAttributes.GetAttribute("PlayerBodyKills").floatValue=0;
			levelAttributes.GetAttribute("PlayerBombsKills").floatValue=0;
			levelAttributes.GetAttribute("PlayerBulletsKills").floatValue=0;
			
			levelAttributes.GetAttribute("PlayerFirstHitTime").floatValue=0;
			
			levelAttributes.GetAttribute("PlayerPowerUPsPicked").floatValue=0;
			
			
			
			levelAttributes.GetAttribute("PlayerBulletsFragged").floatValue=0;
			
			levelAttributes.GetAttribute("PlayerAbsorbedBullets").floatValue=0;
			
			levelAttributes.GetAttribute("PlayerKills").floatValue=0;
			
			levelAttributes.GetAttribute("PlayerHitsCount").floatValue=0;
			
			
			levelAttributes.GetAttribute("PlayerOdometerX").floatValue=0;
			levelAttributes.GetAttribute("PlayerOdometerY").floatValue=0;
			
			levelAttributes.GetAttribute("PlayerMaxSpeed").floatValue=0;
			
			levelAttributes.GetAttribute("RetroStyle").floatValue=CameraManager.Self.selectedName=="MODERN"?0:1;
			
		}
		/// <summary>
		/// Extends the next-level reset by restoring bombs, resetting the power-up ramp and taking
		/// one life, for example 3 to 2. It reaches player.ship directly, so a ship must exist.
		/// </summary>
		public void SetUpPlayerShipAttributesForNextLevelOnLose()
		{
			SetUpPlayerShipAttributesForNextLevel();
			
			AttributesGroupLogic levelAttributes=_levelAttributes;
			
			
			levelAttributes.GetAttribute("BombNumber").RevertToDef();
			JaltatoRetroGame.current.logic.player.ship.powerUpRamp.Reset();
			levelAttributes.GetAttribute("LifeNumber").SubFloat(1);
			
		}
		
		/// <summary>
		/// Lives start from the config value and are overridden only by a positive level value. For
		/// example, with config 3, a level value of 5 gives 5, while 0 or a null levelDef keeps 3.
		/// RetroStyle is set before the early returns.
		/// </summary>
		public void SetUpPlayerShipAttributesForNewGame(LevelDef levelDef)
		{
			AttributesGroupLogic levelAttributes=_levelAttributes;
			
			
			levelAttributes.GetAttribute("LifeNumber").floatValue= JaltatoRetroDef.Self.Config.StartLifeQty;			
			levelAttributes.GetAttribute("RetroStyle").floatValue=CameraManager.Self.selectedName=="MODERN"?0:1;
			
			
			if (levelDef==null)
			{
				return;
			}
			if (levelDef.StartLifeQty<=0)
			{
				return;
			}
			levelAttributes.GetAttribute("LifeNumber").floatValue= levelDef.StartLifeQty;			
			
			
			
		}
		
		
		
		
		
		
		public override string ToString ()
		{
			return "[LEVEL]\n"+_levelAttributes+"\n\n[MATCH]\n"+_matchAttributes+"\n\n[GLOBAL]\n"+_globalAttributes;
		}
		
		
		
		// SAVE LOAD
		public void UnlockLevel(string levelName)
		{
			// Nothing is stored when locking is disabled, because IsLocked then returns false.
			// Otherwise ",name" is appended, so "L1,L2" becomes "L1,L2,L3".
			if (IsLocked(levelName))
			{
				EvilLogger.log("JaltatoRetroState.UnlockLevel:start",LogMode.warning);
				string s=EvilPlayerPrefs.GetString(LOCKCSV_PLAYERPREFSNAME);
				
				
				
				EvilPlayerPrefs.SetString(LOCKCSV_PLAYERPREFSNAME,s+","+levelName);
				EvilLogger.log("JaltatoRetroState.UnlockLevel:end",LogMode.warning);
			}
			
			
		}
			
		/// <summary>
		/// This check also writes to prefs. It seeds an empty list and appends every start-unlocked
		/// level missing from the stored list, so levels later added to UnlockedLevelAtStart unlock
		/// for existing saves. When s was empty, it stays empty after seeding, so the appended
		/// entries follow a leading comma.
		/// </summary>
		public bool IsLocked(string levelName)
		{
			if (JaltatoRetroDef.Self.Config.LevelLockEnabled==false)
			{
				return false;
			}
			EvilLogger.log("JaltatoRetroState.IsLocked:start",LogMode.warning);

			string s=EvilPlayerPrefs.GetString(LOCKCSV_PLAYERPREFSNAME);
			
			if (String.IsNullOrEmpty(s))
			{
				EvilPlayerPrefs.SetString(LOCKCSV_PLAYERPREFSNAME,JaltatoRetroDef.Self.Config.UnlockedLevelAtStart);
			}
			
			string[] lasts=s.Split(',');
			string[] news=JaltatoRetroDef.Self.Config.UnlockedLevelAtStart.Split(',');
			
			bool hasChange=false;
			foreach (string n in news)
			{
				if (!contained(n,lasts))
				{
					s+=","+n;
					hasChange=true;
				}
			}
			if (hasChange)
			{
				EvilPlayerPrefs.SetString(LOCKCSV_PLAYERPREFSNAME,s);
			}
			
			EvilLogger.log("JaltatoRetroState.IsLocked:mid",LogMode.warning);
			// A whole-entry test on the stored list, so only a level name stored in its own entry
			// counts as unlocked.
			bool ret=!contained(levelName,EvilPlayerPrefs.GetString(LOCKCSV_PLAYERPREFSNAME).Split(','));
			EvilLogger.log("JaltatoRetroState.IsLocked:end",LogMode.warning);
			return ret;
				
			
		}
		/// <summary>
		/// A linear search that returns false for an empty array. Because values are trimmed and
		/// upper-cased, " l1 " matches "L1".
		/// </summary>
		public bool contained(string _s,string[] _strings)
		{
			for (int i=0;i<_strings.Length;i++)
			{
				
				// Compares after trimming and ignoring case; IsLocked uses it for both the merge
				// and the final lock test.
				if (_s.ToUpper().Trim()==_strings[i].ToUpper().Trim())
				{
					return true;
				}
			}
			return false;
		}
		





		/// <summary>
		/// Does nothing without a ship. Weapon names are joined with trailing commas under
		/// "&lt;level&gt;_Weapons_&lt;shipID&gt;", for example "L2_Weapons_Dart". Speed and the
		/// serialized ramp use the prefixes below.
		/// </summary>
		public void SavePowerUpState(string levelName)
		{
			
			if (JaltatoRetroGame.current.logic.player.ship==null)
			{
				return;	
			}
			
			
			// WEAPON
			string _weapons=string.Empty;
			foreach (ShipLogicComponent lc in JaltatoRetroGame.current.logic.player.ship.GetComponents())
			{
				if (lc is WeaponLogic_Base)
				{
					_weapons+=((WeaponLogic_Base)lc).def.name+",";
				}
			}
			string shipid=JaltatoRetroGame.current.logic.player.ship.Def.ID;
			string key=levelName+"_"+"Weapons"+"_"+shipid;
			
			EvilLogger.log("JaltatoRetroState.SavePowerUpState:start",LogMode.warning);
			EvilPlayerPrefs.SetString(key,_weapons);
			
			
			
			// ATTRIBUTE speed
			string prefix=GetAttributePrefix(levelName,shipid);
			
			
			// The ship's speed is stored as text and read back by LoadAttribute into the "Speed"
			// attribute.
			EvilPlayerPrefs.SetString(prefix+"Speed",""+JaltatoRetroGame.current.logic.player.ship.speed);
			
			// RAMP
			
			
			
			// Serialize Ramp
			PowerUpRamp_Base powerUpRamp=JaltatoRetroGame.current.logic.player.ship.powerUpRamp;
			
			string rampPrefix=GetPowerUpRampPrefix(levelName,shipid);
			
			
			EvilPlayerPrefs.SetString(rampPrefix,powerUpRamp.Serialize());
			
			
			
			EvilLogger.log("JaltatoRetroState.SavePowerUpState:end",LogMode.warning);
		}
		/// <summary>
		/// Skipped when there is no ship or when the difficulty resets power-ups. Saved weapons are
		/// added to whatever the ship already carries, and the ramp is restored only if data
		/// exists.
		/// </summary>
		public void LoadPowerUpState(string levelName)
		{
			
			if (JaltatoRetroGame.current.logic.player.ship==null)
			{
				return;	
			}
			if (JaltatoRetroOptions.currentDifficulty.ResetPowerUps)
			{
				return;
			}
			
			// WEAPON
			string shipid=JaltatoRetroGame.current.logic.player.ship.Def.ID;
			string key=levelName+"_"+"Weapons"+"_"+shipid;
			
			
			EvilLogger.log("JaltatoRetroState.LoadPowerUpState:start",LogMode.warning);
			string _weapons=EvilPlayerPrefs.GetString(key);
			
			if (!String.IsNullOrEmpty(_weapons))
			{
				string[] w=_weapons.Split(',');
				foreach (string s in w)
				{
					
					// Skips the empty entry left by the trailing comma that SavePowerUpState
					// writes.
					if (s.Trim()==string.Empty)
					{
						continue;
					}
					
					WeaponLogic_Base lc=new WeaponLogic_Base(s);
					lc.AddToShip(JaltatoRetroGame.current.logic.player.ship);
					
				}
			}
			
			
			LoadAttribute(levelName,"Speed");
			
			
			
			// RAMP
			PowerUpRamp_Base powerUpRamp=JaltatoRetroGame.current.logic.player.ship.powerUpRamp;
			
			string rampPrefix=GetPowerUpRampPrefix(levelName,shipid);
			string rampData=EvilPlayerPrefs.GetString(rampPrefix);
			
			if (!String.IsNullOrEmpty(rampData))
			{
				powerUpRamp.Deserialize(rampData);
			}
			EvilLogger.log("JaltatoRetroState.LoadPowerUpState:end",LogMode.warning);

		}
		
		
		
		
		/// <summary>
		/// The key is built from attributeName, but the parsed value is written into the ship's
		/// "Speed" attribute. float.Parse throws FormatException on text that is not a number.
		/// </summary>
		private void LoadAttribute(string levelName,string attributeName)
		{
			EvilLogger.log("JaltatoRetroState.LoadAttribute:start",LogMode.warning);
			string prefix=GetAttributePrefix(levelName,JaltatoRetroGame.current.logic.player.ship.Def.ID);
			
			string atKey=prefix+attributeName;
			string atData=EvilPlayerPrefs.GetString(atKey);
			if (!String.IsNullOrEmpty(atData))
			{
				
				JaltatoRetroGame.current.logic.player.ship.attributes.GetAttribute("Speed").SetFloat(float.Parse(atData));
				
			}
			EvilLogger.log("JaltatoRetroState.LoadAttribute:end",LogMode.warning);
			   	
		}
		
		
		/// <summary>
		/// For example, "L2" and "Dart" give "L2_Dart_ATTRIBUTE_", to which the attribute name is
		/// appended.
		/// </summary>
		private string GetAttributePrefix(string levelName,string shipID)
		{
			return levelName+"_"+shipID+"_"+"ATTRIBUTE"+"_";
		}
		/// <summary>
		/// For example, "L2_Dart_RAMPS". It has no trailing separator because it is used as the
		/// whole key.
		/// </summary>
		private string GetPowerUpRampPrefix(string levelName,string shipID)
		{
			return levelName+"_"+shipID+"_"+"RAMPS";
		}
		
		

		
		
		#endregion
	}
	#endregion
}
