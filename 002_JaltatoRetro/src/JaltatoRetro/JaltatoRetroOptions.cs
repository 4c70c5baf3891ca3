/*
 * Holds player option values as raw XML text and reads them as typed values on demand, plus the
 * current difficulty taken from the global config.
 */
using System.Xml;
using System.Xml.Serialization;

namespace JaltatoRetro
{
	[XmlType("Options")]
	public class JaltatoRetroOptions
	{
		[XmlElement("AutoFireAlways")]
		public JaltatoRetroOptionAttribute_Bool AutoFireAlways;
		
		[XmlElement("AutoFireOnKeyPress")]
		public JaltatoRetroOptionAttribute_Bool AutoFireOnKeyPressed;

		/// <summary>
		/// Indexes DifficultyLevelsDefs by OptionsManager.difficulty on every read, so an index
		/// outside the array throws.
		/// </summary>
		public static DifficultyLevelDef currentDifficulty {
			get {					
				return JaltatoRetroDef.Self.Config.DifficultyLevelsDefs[OptionsManager.difficulty];
			}
		}
	}
		
	public class JaltatoRetroOptionAttribute
	{
		[XmlText]
		public string valueString;
	}
	
	
	public class JaltatoRetroOptionAttribute_Float
		: JaltatoRetroOptionAttribute
	{		
		public float Value
		{
			get
			{
				// Parsed with the invariant culture, so "0.5" reads the same on systems that use a
				// comma as decimal separator.
				return float.Parse(valueString, System.Globalization.CultureInfo.InvariantCulture);
			}
		}
	}



	public class JaltatoRetroOptionAttribute_Bool
		: JaltatoRetroOptionAttribute
	{		
		public bool Value
		{
			get
			{
				// Only the exact text "1" is true; "true", "0" or " 1" read as false.
				return valueString == "1";
			}
		}
	}
	
	public class JaltatoRetroOptionAttribute_String
		: JaltatoRetroOptionAttribute
	{		
		public string Value
		{
			get
			{
				return valueString;
			}
		}
	}
}
