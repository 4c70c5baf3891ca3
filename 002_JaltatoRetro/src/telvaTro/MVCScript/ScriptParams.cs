/*
 * A named parameter entry in a script's XML: the Name attribute gives the key and the element text
 * becomes Value, and both are empty strings when absent.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace telvaTro.MVCScript
{
	/// <summary>
	/// Script params.
	/// 
	/// This is a serializable class, do not Implement or inherit MonoBehaviour
	/// </summary>
	[XmlType("Params")]
	public class ScriptParams:ScriptElement
	{
		// attributes
		[XmlAttribute("Name")]
		public string Name=string.Empty;
		
		[XmlText]
		public string Value=string.Empty;
		
		// constructor
		public ScriptParams ()
		{
		}
	}
}
