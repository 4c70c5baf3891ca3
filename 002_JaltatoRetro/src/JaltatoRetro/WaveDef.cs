/*
 * Describes a wave deserialized from XML, with its formations, ship reference, duration and rails
 * to ignore, plus named string constants. GetDefOfSameType resolves wave names through the shared
 * wave cache.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace JaltatoRetro
{
	public class WaveDef : StateScriptableObjectDef
	{
		[XmlElement("WaveInfo")]
		public WaveInfoDef info;
		
		[XmlAttribute("IgnoreInWavesCount")]
		public bool ignoreInWavesCount;
		
		[XmlIgnore]
		protected List<string> _ignoreRails; 
		
		[XmlIgnore]
		public List<string> ignoreRails
		{
			// On first read this splits ignoreRailsString on commas and caches the list; the
			// default empty string yields one empty entry. It also sets ignoreAllRails when the
			// trimmed string is "*", so that flag stays false until this getter has run once.
			get
			{
				if (_ignoreRails == null)
				{
					string[] iga = ignoreRailsString.Split(',');
					_ignoreRails = new List<string>(iga);
					
					if (ignoreRailsString.Trim() == "*")
					{
						ignoreAllRails = true;
					}
				}
				
				return _ignoreRails;
			}
		}
		
		/// <summary>
		/// Set only by the ignoreRails getter, never by XML.
		/// </summary>
		[XmlIgnore]
		public bool ignoreAllRails;
		
		[XmlAttribute("Duration")]
		public string duration;
		
		[XmlAttribute("IgnoreRails")]
		public string ignoreRailsString = "";
		
		[XmlAttribute("CheckLifetimeFromPlayerContact")]
		public bool durationCheckOnlyIfAlreadyViewed;
		
		public static string WAVEDEFNAME = "wave";
		public static string ABSOLUTECHUNK = "absoluteChunk";
		public static string RELATIVECHUNK = "relativeChunk";
		public static string POWERUP = "powerUp";
		public static string DIRECTION = "direction";
		public static string FIRSTSTATE = "firstState";
		
		// spawn effects
		public static string PING = "ping";
		
		// for spawn effect ping : pivot ship index
		public static string PINGSHIP = "pingShipIndex";
		
		public static string ISTARGET = "target";
		
		public static string ISTARGETSHIP = "targetShipIndex";
		
		public static string TARGETNAME = "targetName";
		
		
		protected override StateScriptableObjectDef GetDefOfSameType(string defName)
		{
			return JaltatoRetroDef.Self.GetWaveDef(defName);
		}
	}
	
	
	[XmlType("WaveInfo")]
	public class WaveInfoDef
	{
		[XmlArray("Formations")]
		[XmlArrayItem("Formation")]
		public FormationDef[] formations;
		
		[XmlElement("Ship")]
		public ShipRefDef shipRef;
		
		/// <summary>
		/// Compares IDs trimmed and case-insensitively and returns the first match, or null when
		/// none match.
		/// </summary>
		public FormationDef GetFormatioByName(string fname)
		{
			foreach (FormationDef fd in formations)
			{
				if (fd.ID.ToLower().Trim() == fname.ToLower().Trim())
				{
					return fd;
				}
			}
			
			return null;
		}
	}
}
