/*
 * Helpers that parse "x,y,z" text into a Vector3 and turn objects into XML and back with
 * XmlSerializer.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;
using System.Globalization;

namespace ZallaDex.Utils
{
	public class StringUtils{
	    public static Vector3 stringToVector3(string v)
		{
	        // Null or empty text, or any count of parts other than three, gives Vector3.zero; for
	        // example, "1.5,2,3" gives (1.5,2,3).
	        if(v==null||v==string.Empty) return Vector3.zero;
	        string[] spl=v.Split(','); 
	        if (spl.Length!=3) return Vector3.zero;
	        // Invariant culture makes '.' the decimal mark in any locale, and a part that cannot
	        // be parsed throws FormatException.
	        return new Vector3(float.Parse(spl[0],CultureInfo.InvariantCulture),float.Parse(spl[1],CultureInfo.InvariantCulture),float.Parse(spl[2],CultureInfo.InvariantCulture));
		}

		public static string objectToXML<T>(T inputObject)
		{
			// The serializer uses the runtime type, so a derived instance is written with its own
			// fields, and a null input throws on GetType.
			XmlSerializer xmlSerializer = new XmlSerializer(inputObject.GetType());
			StringWriter textWriter = new StringWriter();
			xmlSerializer.Serialize (textWriter, inputObject);
			string v=textWriter.ToString();
			return v;
		}
		
		public static T XMLToObject<T>(string inputString)
			{
			T retObject;
			StringReader textReader = new StringReader(inputString);
			// Deserialization uses typeof(T), so the XML must match T itself.
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
			retObject = (T)xmlSerializer.Deserialize(textReader);
			return retObject;
		}

	}
}
