/*
 * Logic-side item loaded from XML that adds scripting and parameters to LogicElement. Initialize
 * attaches and initializes its Script, whose events subscribe to this item's C# events.
 * LaunchEvent raises one of those events by name through ScriptEvent.Dispatch. Setting
 * ParamsString parses key=value pairs into Params. ManageTemplate builds a template of type
 * "Logic" plus TemplateName by reflection and lets it initialize this item.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using telvaTro.States;
using telvaTro.MVCScript;

/// <summary>
/// Logic item.
/// 
/// added Script support
/// added Params support
/// </summary>
public class LogicItem : LogicElement, IScriptable
{	
	// attributes
	[XmlIgnore]
	public ILogicTemplate Template;
		
	[XmlAttribute("ID")]
	public string ID {get;set;}
	
	[XmlAttribute("Template")]
	public string TemplateName {get;set;}
	
	protected string _paramsString;
	
	[XmlAttribute("Params")]
	public string ParamsString 
	{
		get
		{
			return _paramsString;
		}
		set
		{
			_paramsString=value;
			// Runs on every assignment, including during XML deserialization. Parsed entries
			// accumulate and are never cleared.
			ProcessParams();
		}
	}
	
	[XmlIgnore]
	public Dictionary<string,object> Params=new Dictionary<string, object>();
	
	[XmlElement("Script")]
	public Script	Script;
	
	// constructor
	public LogicItem()
	{
	}
	
	/// <summary>
	/// Initialize this logic item.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		if (Script!=null) 
		{ 
			Script.Parent=this; 
			Script.Initialize();
		}
	}
	
	/// <summary>
	/// Manages the template.
	/// 
	/// LogicItem has support to Templates
	/// </summary>
	public virtual void ManageTemplate()
	{
		if (!string.IsNullOrEmpty(TemplateName))
		{
			// For example, Template="Door" looks up the type LogicDoor.
			Type t=ReflectionUtils.GetTypeUsingAssembly("Logic" + TemplateName,this);
			Template=Activator.CreateInstance(t) as ILogicTemplate;
			Template.InitializeLogic(this);
		}
	}
    
	/// <summary>
	/// Destroy this object.
	/// </summary>
	public override void Destroy()
	{
		base.Destroy();
	}
	
	/// <summary>
	/// Launchs the event.
	/// </summary>
	/// <param name='EventName'>
	/// Event name. dispatches this event
	/// </param>
	public void LaunchEvent(string EventName)
	{
		if (Script==null) return;
		if (Script.Events==null) return;
		foreach (ScriptEvent se in Script.Events)
		{
			// Names compare case-insensitively and only the first match dispatches, while
			// IsEventProcessed compares names exactly.
			if (se.Name.ToLower()==EventName.ToLower())
			{
				se.Dispatch();
				break;
			}
		}
	}
	
	/// <summary>
	/// Determines whether this instance is event processed.
	/// </summary>
	/// <returns>
	/// true if this instance is event processed; otherwise, false.
	/// </returns>
	/// <param name='scriptEvent'>
	/// Script event.
	/// </param>
	public bool IsEventProcessed(ScriptEvent scriptEvent)
	{
		if (Script==null) return false;
		if (Script.Events==null) return false;
		foreach (ScriptEvent se in Script.Events)
		{
			// Becomes true once the script manager has subscribed a same-named event, which is how
			// it avoids subscribing twice.
			if (se.Name==scriptEvent.Name && se.Processed==true)
			{
				return true;
			}
		}
		return false;
	}
	
	protected void ProcessParams()
	{
		// Items here are separated by ',', unlike the ';' used by ScriptInstance and ParamsGroup.
		// For example, "speed=2,Color=red" gives speed→"2" and color→"red".
		string[] paramsItems=_paramsString.Split(new char[]{','});
		
		foreach (string paramsItem in paramsItems)
		{
			if (paramsItem.Trim()==string.Empty) continue;
			string[] kv=paramsItem.Split(new char[]{'='});
			// STRING KEY ONLY, NO NUMBERS
			string pKey=kv[0].ToLower();
			string pVal=kv[1];
			Params[pKey]=pVal;
		}
	}
	
	/// <summary>
	/// Gets the Param value.
	/// 
	/// LogicItem has support to Params
	/// </summary>
	/// <returns>
	/// The parameter.
	/// </returns>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='defaultValue'>
	/// Default value.
	/// </param>
	public object GetParam(string key,object defaultValue)
	{
		// Keys were stored lower-cased, so the lookup lower-cases too.
		key=key.ToLower();
		if (Params.ContainsKey(key))
		{
			return Params[key];
		}
		return defaultValue;
	}
}
