/*
 * Base for logic-side items. Initialize defers to Stateable, while Update and Destroy do nothing
 * here and are meant to be overridden by subclasses such as LogicItem.
 */
using UnityEngine;
using System.Xml.Serialization;
using telvaTro.States;

/// <summary>
/// Logic element Class
/// </summary>
public class LogicElement : Stateable
{	
	// contructor
	public LogicElement ()
	{
	}
	
	/// <summary>
	/// Initialize this logic element.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
	}
	
	/// <summary>
	/// Update this object.
	/// </summary>
	public virtual void Update()
	{
	
	}
	
	/// <summary>
	/// Destroy this object.
	/// </summary>
	public virtual void Destroy()
	{
		
	}
}
