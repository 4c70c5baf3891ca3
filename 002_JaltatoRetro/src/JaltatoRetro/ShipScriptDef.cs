/*
 * Holds a script class name and its parameter string, which Params parses into a dictionary once
 * and caches.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace JaltatoRetro
{
	public class ShipScriptDef
	{
		[XmlAttribute("Script")]
		public string ClassName;
		
		[XmlAttribute("Params")]
		public string paramsString;
		
		[XmlIgnore]
		protected Dictionary<string,string> _paramsDictionary;
		
		[XmlIgnore]
		public Dictionary<string,string> Params
		{
			get
			{
				if (_paramsDictionary != null)
				{
					return _paramsDictionary;
				}
				
				// Parsed only once; later changes to paramsString are not reflected.
				_paramsDictionary = CommonUtils.GetKeyValueFromCSV(paramsString);
				
				return _paramsDictionary;
			}
		}
	}
}
