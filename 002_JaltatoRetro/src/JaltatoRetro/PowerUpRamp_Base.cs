using UnityEngine;
using System.Collections.Generic;

using telvaTro.Processes;

namespace JaltatoRetro	
{
	/// <summary>
	/// Counts how many times each ramp has been collected and, on each pickup, adds the power-ups
	/// listed for that count to the ship's view.
	/// </summary>
	public class PowerUpRamp_Base : ShipLogicComponent, IProcess
	{
		//--------------
		// public methods
		//--------------
		public bool       ignorePause { get { return false; } } // from IProces


		//--------------
		// protected populated at Intitialize method
		//--------------
		protected int _lastNotEmptyLevelID;
		//--------------
		// protected
		//--------------
		protected int _startCount=1;
		//--------------
		// protected - to store count of counters by rampIds
		//--------------
		protected Dictionary<string,int>  _rampCounter = new Dictionary<string, int>();

		public PowerUpRamp_Base()
		{
			// Registers with the ApplicationManager as soon as the ramp is built, so no separate
			// Initialize call is needed.
			Initialize();
		}

		//--------------
		// public methods
		//--------------
		public void Initialize() // From IPRocess, called by ApplicationManager when added as Process
		{ 
			ApplicationManager.Run(this); 
		}
		public void Update() // From IPRocess, called by Application Manager on every frame
		{
		}
		public void Destroy() // From IPRocess, called by Application Manager when removed as Process
		{
			RemoveFromShip(this.parentShip);
		}
		public override void AddToShip(GenericLogicShip ship)
		{
			base.AddToShip(ship);
		}
		public override void RemoveFromShip(GenericLogicShip ship)
		{
			base.RemoveFromShip(ship);
		}

		public void AddRamp(PowerUpRampDef rampDef)
		{
            string id = rampDef.RampID;
			// The first pickup of a ramp uses level _startCount (1), not 0.
			if(!_rampCounter.ContainsKey(id)) _rampCounter[id] = _startCount;
			int count = _rampCounter[id];
			// If the ramp defines no level for this count, the last level that was found is added
			// again. With levels 1 and 2 defined, the third and later pickups repeat level 2.
			if(rampDef.levelsByID.ContainsKey(count))
			{
                AddPowerUpLevels(rampDef.levelsByID[count]);
                _lastNotEmptyLevelID = count;
			}
			else
			{
				// Zero means no level has been found since the last Reset or Deserialize, which
				// keeps only the counts, so the highest level this ramp defines below the count
				// is taken: the one its earlier pickups found. With none, nothing is added.
				// _lastNotEmptyLevelID is shared by all ramps, so the fallback looks up a level
				// found for some ramp in this ramp's levelsByID.
				for(int level = count - 1; _lastNotEmptyLevelID == 0 && level > 0; level--)
					if(rampDef.levelsByID.ContainsKey(level)) _lastNotEmptyLevelID = level;
				if(_lastNotEmptyLevelID> 0 && rampDef.levelsByID.ContainsKey(_lastNotEmptyLevelID))
				AddPowerUpLevels(rampDef.levelsByID[_lastNotEmptyLevelID]);
			}
			// The count goes up even when nothing was added, so the next pickup looks up the next
			// level.
			_rampCounter[id] ++;
		}

		public void AddPowerUpLevels(List<PowerUpLevelDef> levelsHavingOfcurrentLevelCount)
		{
			foreach(PowerUpLevelDef level in levelsHavingOfcurrentLevelCount)
			{
				PowerUpDef def = JaltatoRetroDef.Self.GetPowerUpDef(level.PowerUpDefName);
				// Power-ups whose definition is missing, or that arrive before the ship has a
				// view, are dropped and not queued.
				if(def != null && parentShip.view != null)
				{
					parentShip.view.AddPowerUp(def);
				}
			}
		}

		public void Reset()
		{
			_rampCounter = new Dictionary<string, int>();
			_lastNotEmptyLevelID = 0;
		}
		public override string ToString()
		{
			const string NL = "\n";
			string str = "PowerupRamp" + NL;
			foreach(string id in _rampCounter.Keys)
			{
				str+="  [" + id + "]=" + _rampCounter[id] + NL;
			}
			return str;
		}
		/// <summary>
		/// The format is "id=count," repeated for each ramp, with a trailing comma, for example
		/// "laser=3,shield=1,". Deserialize reads it back.
		/// </summary>
		public string Serialize()
		{
			string str = string.Empty;
			foreach(string id in _rampCounter.Keys)
			{
				str+= id + "=" + _rampCounter[id] + ",";
			}
			return str;
		}
		public void Deserialize(string str)
		{
			// Reset runs first, so a null or empty string clears every counter.
			// _lastNotEmptyLevelID stays 0 until AddRamp looks the level up again.
			Reset();
			if(string.IsNullOrEmpty(str))return;
			string[] ss = str.Split(',');
			foreach(string val in ss)
			{
				// Skips the empty piece that follows the trailing comma.
				if(string.IsNullOrEmpty(val))continue;
				string [] items = val.Split('=');
				string id  = items[0];
				// int.Parse throws on a piece that is not "id=number". A piece with no '=' throws
				// when items[1] is read.
				int    count  = int.Parse(items[1]);
				_rampCounter[id] = count;
			}
			Debug.Log("Powerup ramps loaded");
		}
	}		
}
