/*
 * Deserializes the XML file at the given path into a T with XmlSerializer. It reads through an
 * XmlReader whose XmlResolver is null, so external resources referenced by the document are not
 * resolved.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using telvaTro.MVCScript;
using telvaTro.Services;

public class HTMLLoader : IService, IDataLoader
{
	public HTMLLoader ()
	{
	}
	
	public T Load<T>(string filePath)
	{
		FileStream fileStream = new FileStream(filePath,FileMode.Open);
		object returnObj;
		try
		{
			XmlSerializer xmlSerializer=new XmlSerializer(typeof(T));
			XmlReaderSettings readerSettings=new XmlReaderSettings();
			readerSettings.XmlResolver=null;
			using (XmlReader xmlReader=XmlReader.Create(fileStream,readerSettings))
			{
				returnObj=xmlSerializer.Deserialize(xmlReader);
			}
		}
		finally
		{
			fileStream.Close();
		}
		
		return (T)returnObj;
	}
}
