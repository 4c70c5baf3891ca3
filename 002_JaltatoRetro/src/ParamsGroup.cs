/*
 * Named set of parameter items with an optional fallback group. Items come from XML or from a
 * ';'-separated CSV string. Initialize indexes them by ID and resolves Default to another group of
 * the same Parameters sheet. Get falls back through that chain when a key is absent locally.
 * SetValue overwrites the item it finds or adds a new one to this group.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Params group.
/// </summary>
[XmlType("ParamsGroup")]
public class ParamsGroup
{
	// attributes
	[XmlIgnore]
	protected Dictionary<string,ParamItem> _byID=new Dictionary<string, ParamItem>();
	[XmlIgnore]
	public Parameters Parent; // the parameters collection
	
	[XmlAttribute("ID")]
	public string ID=string.Empty; // the ID for this parameters setting
	[XmlElement("ParamItem")]
	public List<ParamItem> ParamsItems=new List<ParamItem>(); // the collection of parameters for this setting
	[XmlAttribute("Default")]
	public string Default;
	/// <summary>
	/// Resolving is retried on each lookup until the group is found, so a default group may appear
	/// later in the sheet than this one.
	/// </summary>
	protected ParamsGroup _defaultParams;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="ParamsGroup"/> class.
	/// </summary>
	public ParamsGroup()
	{
	}
	
	/// <summary>
	/// Creates from CSV.
	/// 
	/// Main constructor for the ParamsGroup
	/// <param name='id'>: the ID of the parameters setting
	/// <param name='defaultid'>: use this as default
	/// <param name='csv'>: the CSV list of parameters px: "par1=1234;par2=abcd;"
	/// 
	/// returns a ParamsGroup object
	/// </summary>
	/// <returns>
	/// The from CSV.
	/// </returns>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	/// <param name='defaultid'>
	/// Defaultid.
	/// </param>
	/// <param name='csv'>
	/// Csv.
	/// </param>
	public static ParamsGroup CreateFromCSV(string id,string defaultid,string csv)
	{
		ParamsGroup paramsGroup=new ParamsGroup();
		paramsGroup.ID=id;
		paramsGroup.Default=defaultid;
		// Requires Parameters.Create to have run; the new group joins the most recently created
		// sheet.
		paramsGroup.Parent=Parameters.LastCreated;

		// verificar si viene vacio
		if (!string.IsNullOrEmpty(csv))
		{
			string[] paramsItems=csv.Split(new char[]{';'});
			
			foreach (string paramsItem in paramsItems)
			{
				if (paramsItem.Trim()==string.Empty) continue;
				// For example, "Speed=2;color=red;" gives speed→"2" and color→"red". The trailing
				// empty item is skipped, and text after a second '=' is dropped.
				string[] kv=paramsItem.Replace(";",string.Empty).Split(new char[]{'='});
				// STRING KEY ONLY, NO NUMBERS
				string pKey=kv[0].ToLower();
				string pVal=kv[1];
				ParamItem paramItem=new ParamItem();
				paramItem.ID=pKey;
				paramItem.Value=pVal;
				paramItem.Parent=paramsGroup;
				
				paramsGroup.ParamsItems.Add(paramItem);
			}
		}
		paramsGroup.Parent.ParamsGroups.Add(paramsGroup);
		
		// important
		paramsGroup.Parent.Initialize();
		
		return paramsGroup;
	}
	
	/// <summary>
	/// Creates to CSV.
	/// 
	/// returns a new parameter to add
	/// </summary>
	/// <returns>
	/// The to CSV.
	/// </returns>
	/// <param name='paramName'>
	/// Param name.
	/// </param>
	/// <param name='paramValue'>
	/// Param value.
	/// </param>
	public static string CreateToCSV(string paramName,string paramValue)
	{
		// For example, ("size","12") gives "size=12;", ready to append to a CSV string.
		return paramName + "=" + paramValue + ";";
	}
	
	/// <summary>
	/// Initialize this object.
	/// 
	/// NEVER CALL THIS METHOD MANUALLY
	/// </summary>
	public void Initialize()
	{
		InitializeDefault();
		foreach (ParamItem paramItem in ParamsItems)
		{
			paramItem.Parent=this;
			// With duplicate IDs the later item wins in lookups, while both stay in ParamsItems.
			_byID[paramItem.ID]=paramItem;
			paramItem.Initialize();
		}
	}
	
    protected void InitializeDefault()
	{
		if (_defaultParams!=null) return;
		if (!string.IsNullOrEmpty(Default))
		{
			_defaultParams=Parent.Get(Default);
		}
	}
	
	/// <summary>
	/// Get the specified itemID.
	/// 
	/// Get a parameter setting, used internal
	/// </summary>
	/// <param name='itemID'>
	/// Item I.
	/// </param>
	public ParamItem Get(string itemID)
	{
		// Matches exactly and case-sensitively, while keys from CSV are lower-case. The fallback
		// recurses, so a chain A→B→C is searched in that order.
		if (!_byID.ContainsKey(itemID))
		{
			InitializeDefault();
			if (_defaultParams!=null)
			{
				return _defaultParams.Get(itemID);
			}
			return null;
		}
		return _byID[itemID];
	}
	
	/// <summary>
	/// Gets the value.
	/// </summary>
	/// <returns>
	/// The value, of a defined setting
	/// </returns>
	/// <param name='itemID'>
	/// Item I.
	/// </param>
	public object GetValue(string itemID)
	{
		ParamItem paramItem=Get(itemID);
		if (paramItem!=null)
		{
			return paramItem.GetValue();
		}
		// A key missing from the whole chain gives empty text rather than null.
		return string.Empty;
	}
	
	/// <summary>
	/// Sets the value of a defined setting.
	/// </summary>
	/// <param name='itemID'>
	/// Item I.
	/// </param>
	/// <param name='itemValue'>
	/// Item value.
	/// </param>
	public void SetValue(string itemID,string itemValue)
	{
		ParamItem paramItem=Get(itemID);
		if (paramItem!=null)
		{
			// When the item came from the default group, that shared item is changed rather than a
			// local override being added.
			paramItem.Value=itemValue;
		}
		else
		{
			ParamItem tmpParamItem=new ParamItem();
			tmpParamItem.ID=itemID;
			tmpParamItem.Value=itemValue;
			tmpParamItem.Parent=this;
			ParamsItems.Add(tmpParamItem);
			_byID[itemID]=tmpParamItem;
			tmpParamItem.Initialize();
		}
	}
}
