using System.Xml.Serialization;

namespace JaltatoRetro
{
	/// <summary>
	/// One named attribute read from an Attribute XML element; only the "Float" type carries a
	/// value. Without Min and Max the attribute is unbounded.
	/// </summary>
	public class AttributeDef
	{
		[XmlAttribute("Name")]
		public string name;
		
		[XmlAttribute("Type")]
		public string typeString = "Float";
		
		[XmlAttribute("Value")]
		public string valueString = "0";
		
		[XmlAttribute("Max")]
		public float maxFloatValue = float.MaxValue;
		
		[XmlAttribute("Min")]
		public float minFloatValue = float.MinValue;
	}
}
