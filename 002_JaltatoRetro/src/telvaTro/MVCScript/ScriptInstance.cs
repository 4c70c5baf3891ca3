/*
 * MonoBehaviour base for scripted behaviours that keeps a case-insensitive parameter table.
 * Assigning Params parses text such as "speed=2;Name=box" into speed→"2" and name→"box". These
 * entries are added to or overwrite earlier ones, which are never cleared. GetParam and SetParam
 * lower-case their key before use.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace telvaTro.MVCScript
{
	/// <summary>
	/// Script instance.
	/// 
	/// This is a MonoBehaviour, Implement and inherit MonoBehaviour
	/// </summary>
	/// 
	public class ScriptInstance : MonoBehaviour
	{
		// attributes
		protected Dictionary<string,object> _paramsById=new Dictionary<string, object>();
		protected string _paramsString=string.Empty;
		
		// constructor
		public ScriptInstance()
		{
			
		}
		
		// properties
		public string Params
		{
			get
			{
				return _paramsString;
			}
			set
			{
				_paramsString=value;
				UpdateParams();
			}
		}
		
		// methods
		public object GetParam(string key,object defaultValue)
		{
			key=key.ToLower();
			if (_paramsById.ContainsKey(key))
			{
				return _paramsById[key];
			}
			return defaultValue;
		}
		
		public void SetParam(string key,object val)
		{
			key=key.ToLower();
			_paramsById[key]=val;
		}
		
		protected void UpdateParams()
		{
			string[] paramsItems=_paramsString.Split(new char[]{';'});
			
			foreach (string paramsItem in paramsItems)
			{
				if (paramsItem.Trim()==string.Empty) continue;
				// Each item must contain '='. Values stay strings, and text after a second '=' is
				// dropped, so "a=b=c" stores "b".
				string[] kv=paramsItem.Replace(";",string.Empty).Split(new char[]{'='});
				// STRING KEY ONLY, NO NUMBERS
				string pKey=kv[0].ToLower();
				string pVal=kv[1];
				_paramsById[pKey]=pVal;
			}
		}
	}
}
