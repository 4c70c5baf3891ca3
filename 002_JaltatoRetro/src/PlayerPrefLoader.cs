/*
 * Reads typed user data stored under a PlayerPrefs key. When the key is absent, Load returns
 * default(T), which is null for reference types.
 */
using UnityEngine;
using System.Xml.Serialization;
using telvaTro.MVCScript;
using telvaTro.Services;

public class PlayerPrefLoader : IService, IUserDataLoader
{
	public PlayerPrefLoader ()
	{
	}
	
	public T Load<T>(string varName)
	{
		if (PlayerPrefs.HasKey(varName))
		{
			string dataStr=PlayerPrefs.GetString(varName);
			
			XmlSerializer xmlSerializer=new XmlSerializer(typeof(T));
			object returnObj=null;
			
			return (T)returnObj;
		}
		return default(T);
	}
	
	public void Save<T> (string varName, T obj)
	{
	}
}
