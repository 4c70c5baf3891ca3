/*
 * Reads the XML definitions kept under Resources into objects with XmlSerializer. Paths are
 * Resources paths ("Defs/definitions"); a leading "Assets/Resources/" and a file extension are
 * dropped. The document's own root element is taken as the root, so a def whose class name differs
 * from its root element (e.g. <StateScriptableObject>) still reads. A missing asset gives null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class XMLLoader
{
	private static XMLLoader _instance = null;

	public static XMLLoader Self
	{
		get
		{
			if (_instance == null)
			{
				_instance = new XMLLoader();
			}
			return _instance;
		}
	}

	protected Dictionary<string, XmlSerializer> _serializers = new Dictionary<string, XmlSerializer>();

	public T Load<T>(string path)
	{
		string xml = LoadPlainText(path);
		if (xml == null)
		{
			Debug.Log("XMLLoader: can't find " + path);
			return default(T);
		}
		return LoadFromString<T>(xml, path);
	}

	/// <summary>
	/// The key only names the document in the error message.
	/// </summary>
	public T LoadFromString<T>(string xml, string key)
	{
		XmlReaderSettings readerSettings = new XmlReaderSettings();
		readerSettings.XmlResolver = null;
		try
		{
			string rootName;
			using (XmlReader probe = XmlReader.Create(new StringReader(xml), readerSettings))
			{
				probe.MoveToContent();
				rootName = probe.LocalName;
			}
			using (XmlReader xmlReader = XmlReader.Create(new StringReader(xml), readerSettings))
			{
				return (T)GetSerializer(typeof(T), rootName).Deserialize(xmlReader);
			}
		}
		catch (Exception e)
		{
			Debug.Log("XMLLoader: error reading " + key + ": " + e.Message);
			throw;
		}
	}

	public string LoadPlainText(string path)
	{
		string resourcePath = path.Replace('\\', '/');
		if (resourcePath.StartsWith("Assets/Resources/"))
		{
			resourcePath = resourcePath.Substring("Assets/Resources/".Length);
		}
		string extension = Path.GetExtension(resourcePath);
		if (extension != string.Empty)
		{
			resourcePath = resourcePath.Substring(0, resourcePath.Length - extension.Length);
		}
		TextAsset asset = Resources.Load(resourcePath, typeof(TextAsset)) as TextAsset;
		return asset == null ? null : asset.text;
	}

	protected XmlSerializer GetSerializer(Type type, string rootName)
	{
		string cacheKey = type.FullName + "|" + rootName;
		XmlSerializer serializer;
		if (!_serializers.TryGetValue(cacheKey, out serializer))
		{
			serializer = new XmlSerializer(type, new XmlRootAttribute(rootName));
			_serializers[cacheKey] = serializer;
		}
		return serializer;
	}
}
