/*
 * Root of a parameter sheet loaded from XML: a list of ParamsGroup elements indexed by ID. Create
 * loads the file through XMLLoader, indexes and initializes every group, and records the sheet in
 * the static LastCreated. ParamsGroup.CreateFromCSV later adds its groups to that sheet.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parameters.
/// </summary>
[XmlRoot()]
public class Parameters
{	
	// attributes
	[XmlIgnore]
	protected Dictionary<string,ParamsGroup> _byID=new Dictionary<string, ParamsGroup>();
	[XmlElement("ParamsGroup")]
	public List<ParamsGroup> ParamsGroups=new List<ParamsGroup>();
	
	/// <summary>
	/// The last created.
	/// px:
	/// Parameters.LastCreated
	/// </summary>
	public static Parameters LastCreated;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="Parameters"/> class.
	/// </summary>
	public Parameters()
	{
	}
	
	/// <summary>
	/// Create the specified URL.
	/// 
	/// this method starts the definition of a parameters file
	/// </summary>
	/// <param name='URL'>
	/// URL.
	/// PX:
	/// Parameters paramSheet1=Parameters.Create("parameters/dataJsons.xml");
	/// Parameters paramSheet2=Parameters.Create("parameters/bundles.xml");
	/// </param>
	public static Parameters Create(string URL)
	{
		Parameters returnParam=XMLLoader.Self.Load<Parameters>(URL);
		returnParam.Initialize();
		// Each Create replaces LastCreated, so groups built afterwards from CSV join the newest
		// sheet.
		LastCreated=returnParam;
		return returnParam;
	}
	
	/// <summary>
	/// Initialize this object.
	/// 
	/// NEVER CALL THIS METHOD MANUALLY
	/// </summary>
	public void Initialize()
	{
		foreach (ParamsGroup paramsGroup in ParamsGroups)
		{
			// A later group with a duplicate ID replaces the earlier one in the index. This can
			// run again, as CreateFromCSV does, to re-index and re-initialize every group.
			_byID[paramsGroup.ID]=paramsGroup;
			paramsGroup.Parent=this;
			paramsGroup.Initialize();
		}
	}
	
	/// <summary>
	/// Get the specified groupID.
	/// 
	/// Used to get a parameter sheet based on a id
	/// </summary>
	/// <param name='groupID'>
	/// Group I.
	/// </param>
	public ParamsGroup Get(string groupID)
	{
		// A missing ID is logged and gives null.
		if (!_byID.ContainsKey(groupID)) 
		{ 
			Trace.LogError(groupID + " NOT FOUND");
			return null; 
		}
		return _byID[groupID];
	}
}
