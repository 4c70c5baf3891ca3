/*
 * Static string key-value store, saved as a JSON object in a file named
 * publisherName_applicationName under Application.persistentDataPath. Every getter and setter
 * calls Init first, which loads the file once on first access. Every setter and delete rewrites
 * the whole file. Numbers are stored as their ToString text and parsed back with Convert. Set
 * publisherName and applicationName before first use, since Load and Save build the path from
 * them.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class EvilPlayerPrefs {
	public static string publisherName="JalvaVo";
	public static string applicationName="Default";
	/// <summary>
	/// Holds every value as text, and Load replaces this whole dictionary.
	/// </summary>
	public static Dictionary<string,string> data=new Dictionary<string, string>();
	protected static bool debug=false;
	protected static bool alreadyRead=false;
	
	protected static void Init(){
		// The flag is set before Load, so a Load that throws is not retried on later calls.
		if(!alreadyRead){
			if(debug)EvilLogger.log("EvilPlayerPrefs.Init");
			alreadyRead=true;
			EvilPlayerPrefs.Load();
		}
	}
	
	#region campi setter - base
	public static void SetString(string id,string value){
		if(debug)EvilLogger.log(".Setstring "+id+" "+value);
		Init();
		data[id]=value;
		Save();
	}
	public static string GetString(string id){
		if(debug)EvilLogger.log(".Getstring "+id);
		Init();
		if(data.ContainsKey(id))
			return data[id];
		else
			return string.Empty;
	}
	public static void SetInt(string id,int value){
		if(debug)EvilLogger.log(".SetInt "+id+" "+value);
		Init();
		// The text follows the current culture, as does the Convert parse in the matching getter.
		data[id]=value.ToString();
		Save();
	}
	public static int GetInt(string id){
		if(debug)EvilLogger.log(".GetInt "+id,LogMode.warning);
		Init();
		if(data.ContainsKey(id))
			return System.Convert.ToInt32(data[id]);
		else
			return 0;
	}
	public static void SetFloat(string id,float value){
		if(debug)EvilLogger.log(".SetFloat "+id+" "+value);
		Init();
		data[id]=value.ToString();
		Save();
	}
	public static float GetFloat(string id){
		if(debug)EvilLogger.log(".GetFloat "+id);
		Init();
		if(data.ContainsKey(id))
			return (float)System.Convert.ToDouble(data[id]);
		else
			return 0;
	}
	
	public static bool HasKey(string id){
		if(debug)EvilLogger.log(".HasKey "+id);
		Init();
		return data.ContainsKey(id);
	}
	
	public static void DeleteKey(string id){
		if(debug)EvilLogger.log(".DeleteKey "+id);
		Init();
		// The nested HasKey call runs Init again, which does nothing after the first load.
		if(HasKey(id))
			data.Remove(id);
		Save();
	}
	
	public static void DeleteAll(){
		if(debug)
		EvilLogger.log(".DeleteAll");
		// Init is skipped here, but Save still overwrites the file with the empty dictionary, so a
		// later Init loads nothing back.
		data.Clear();
		Save();
	}
	
	#endregion
	
	#region serialization of campi
	public static void Load(){
		if(debug)
			EvilLogger.log("EvilPlayerPrefs.Load",LogMode.info);
		string path=Application.persistentDataPath;
		if(debug)EvilLogger.log("Path: "+path,LogMode.info);
		string fileName=EvilPlayerPrefs.publisherName + "_" + EvilPlayerPrefs.applicationName;
		if(debug)EvilLogger.log("Filename: "+fileName,LogMode.info);
		if(debug)EvilLogger.log("Load from: "+path+"/"+fileName,LogMode.info);
		
		// A missing file leaves data as it is, and the first Save creates the file.
		if(!File.Exists(path+"/"+fileName)){
			EvilLogger.log("FILE DO NOT EXISTS");
			return;
		}
		
		if(debug)EvilLogger.log("Go",LogMode.info);
		StreamReader sr=new StreamReader(path+"/"+fileName);
		if(debug)EvilLogger.log("Streamreader created ("+path+"/"+fileName+")");
		string datatoread= sr.ReadToEnd();
		if(debug)EvilLogger.log("datatoread");
		// Any entries added before this load are discarded, since the dictionary is replaced
		// rather than merged.
		data= JsonMapper.ToObject<Dictionary<string,string>>(datatoread);
		if(debug)EvilLogger.log("JSoned");
		
		sr.Close();
		if(debug)EvilLogger.log("Closed");
	}
	
	public static void Save(){
		if(debug)EvilLogger.log("EvilPlayerPrefs.Save");
		string path=Application.persistentDataPath;
		string fileName=EvilPlayerPrefs.publisherName + "_" + EvilPlayerPrefs.applicationName;
		if(debug)EvilLogger.log("Save from: "+path+"/"+fileName);
		// The whole dictionary is serialized and the file overwritten on every call.
		string datatowrite= JsonMapper.ToJson(data);
		StreamWriter sw=new StreamWriter(path+"/"+fileName);
		sw.Write(datatowrite);
		sw.Close();
		if(debug)EvilLogger.log("Evilplayerprefs SAVED");
	}
	
	#endregion
}
