/*
 * The XML model for key/value text aliases that ScriptManager.ApplyAliases substitutes into
 * condition strings. Aliases copies the array into a list on first read, and the list is empty
 * when no entries exist.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using telvaTro.XMLScript;

namespace telvaTro.XMLScript{
	[XmlRootAttribute("ScriptAliases")]
	public class ScriptAliasesDef {
		[XmlElement("ScriptAlias")]
   		public ScriptAliasDef[]                 AliasesArray;
		[XmlIgnoreAttribute]
		protected List<ScriptAliasDef> 			_aliases;
		[XmlIgnoreAttribute]
		public List<ScriptAliasDef> 			Aliases {
			get {
				if (_aliases == null) {
					_aliases = AliasesArray == null?new List<ScriptAliasDef>():new List<ScriptAliasDef>(AliasesArray);
				}
				return _aliases;
			}
			set { _aliases = value; }
		}
	}
	
	
	[XmlTypeAttribute("ScriptAlias")]
	public class ScriptAliasDef{
		/// <summary>
		/// Key is replaced as a plain substring wherever it occurs.
		/// </summary>
		[XmlAttributeAttribute("Key")]
		public string                           Key;
		[XmlAttributeAttribute("Value")]
		public string                           Value;
	}

}
