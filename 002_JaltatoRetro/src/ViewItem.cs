/*
 * View-side item loaded from XML. Initialize attaches its Script and converts the Position, Scale,
 * Rotation and Color attribute strings into Unity values. Parameters live in a ParamsGroup that is
 * built on the first GetParam or SetParam call and falls back to the group named by
 * _paramsDefault. InitializeBehaviours creates components through two virtual hooks and hands each
 * one to its behaviour. ManageTemplate builds a "View" plus TemplateName template, and the h*
 * handlers raise named script events.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using telvaTro.States;
using telvaTro.MVCScript;

/// <summary>
/// View item.
/// </summary>
public class ViewItem: ViewElement, IScriptable
{
	[XmlIgnore]
	public IViewTemplate Template;
	
	// loadeable fields
	[XmlAttribute("ID")]
	public string ID {get;set;}
	
	[XmlAttribute("Template")]
	public string TemplateName {get;set;}
	
	/// <summary>
	/// ID of the parameter group consulted when a key is missing from this item's own params.
	/// </summary>
	protected string _paramsDefault="ByUD";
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
			// Only stored here; it takes effect when the params group is first built, so a change
			// after GetParam or SetParam has run is ignored.
			_paramsString=value;
		}
	}
	protected ParamsGroup _params;
	
	/// <summary>
	/// Parsed by Initialize as "x,y,z"; the typed properties hold their defaults until then.
	/// Rotation is in Euler degrees and Color is hex RGB.
	/// </summary>
	[XmlAttribute("Position")]
	public string PositionString="0,0,0";
	protected Vector3 _position=Vector3.zero;
	
	[XmlIgnore]
	public Vector3 Position 
	{ 
		get 
		{
			return _position;
		}
		set
		{
			_position=value;
		}
	}
	
	[XmlAttribute("Rotation")]
	public string RotationString="0,0,0";
	protected Quaternion _rotation=Quaternion.Euler(0,0,0);
	
	[XmlIgnore]
	public Quaternion Rotation 
	{ 
		get 
		{
			return _rotation;
		}
		set
		{
			_rotation=value;
		}
	}
	
	[XmlAttribute("Scale")]
	public string ScaleString="1,1,1";
	protected Vector3 _scale=Vector3.one;
	
	[XmlIgnore]
	public Vector3 Scale 
	{ 
		get 
		{
			return _scale;
		}
		set
		{
			_scale=value;
		}
	}
	
	[XmlAttribute("Color")]
	public string ColorString="#FFFFFF";
	protected Color _color=Color.white;
	
	[XmlIgnore]
	public Color Color 
	{ 
		get 
		{
			return _color;
		}
		set
		{
			_color=value;
		}
	}
	
	
	[XmlElement("Script")]
	public Script	Script;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="ViewItem"/> class.
	/// </summary>
	public ViewItem()
	{
	}
	
	/// <summary>
	/// Gets the vector3 from string.
	/// </summary>
	/// <returns>
	/// The vector3.
	/// </returns>
	/// <param name='str'>
	/// String.
	/// </param>
	protected Vector3 GetVector3(string str)
	{
		// Needs at least three comma-separated numbers and ignores any extras. float.Parse uses
		// the invariant culture, so "1.5,0,2" parses as 1.5 whatever the device locale.
		string[] csvPosition=str.Split(new char[]{','});
		return new Vector3(
			float.Parse(csvPosition[0],System.Globalization.CultureInfo.InvariantCulture),
			float.Parse(csvPosition[1],System.Globalization.CultureInfo.InvariantCulture),
			float.Parse(csvPosition[2],System.Globalization.CultureInfo.InvariantCulture)
		);
	}
	
	/// <summary>
	/// Gets the quaternion.
	/// </summary>
	/// <returns>
	/// The quaternion.
	/// </returns>
	/// <param name='str'>
	/// String.
	/// </param>
	protected Quaternion GetQuaternion(string str)
	{
		string[] csvPosition=str.Split(new char[]{','});
		return Quaternion.Euler(
			float.Parse(csvPosition[0],System.Globalization.CultureInfo.InvariantCulture),
			float.Parse(csvPosition[1],System.Globalization.CultureInfo.InvariantCulture),
			float.Parse(csvPosition[2],System.Globalization.CultureInfo.InvariantCulture)
		);
	}
	
	/// <summary>
	/// Gets the color.
	/// </summary>
	/// <returns>
	/// The color.
	/// </returns>
	/// <param name='hexColor'>
	/// Hex color.
	/// </param>
	public Color GetColor(string hexColor)
    {
		if (hexColor.Trim()==string.Empty) return Color.white;
        hexColor=hexColor.Replace("#",string.Empty);
		Color color=new Color();
        // For example, "#FF8000" gives tmp = 0xFF8000, so r=1, g=128/255≈0.502 and b=0. Alpha is
        // always 1, and the masks drop the leading two digits of an eight-digit value.
        int tmp=int.Parse(hexColor, System.Globalization.NumberStyles.AllowHexSpecifier);
        color.r=((tmp & 0xff0000) >> 16)/255.0F;
        color.g=((tmp & 0x00ff00) >> 8)/255.0F;
        color.b=((tmp & 0x0000ff) >> 0)/255.0F;
        color.a= 1.0f;
        return color;
    }
	
	/// <summary>
	/// Initialize this view item.
	/// 
	/// Added support to Script
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		if (Script!=null) 
		{ 
			Script.Parent=this; 
			Script.Initialize();
		}
		
		// Calling Initialize again re-parses the strings and overwrites values set through the
		// Position, Scale, Rotation or Color setters.
		_position=GetVector3(PositionString);
		_scale=GetVector3(ScaleString);
		_rotation=GetQuaternion(RotationString);
		_color=GetColor(ColorString);
	}
	
	/// <summary>
	/// Initializes the script behaviours.
	/// 
	/// InitializeScriptBehaviours
	/// </summary>
	public virtual void InitializeBehaviours()
	{
		if (Script==null) return;
		// Needs Initialize first, since Script.Initialize is what guarantees a non-null Behaviours
		// list. A Target names a child found through GetChild. If that child is missing or a hook
		// returns null, Instance stays unset and the behaviour's Params reach no component.
		foreach (ScriptBehaviour bh in Script.Behaviours)
		{
			Type t=bh.Class as Type;
			
			object instance=null;
			if (bh.Target!=string.Empty)
			{
				ViewItem child=GetChild(bh.Target);
				if (child!=null)
				{
					// vinculada a un child
					instance=AddBehaviourToChild(child,t);
				}
			}
			else
			{
				// se agrega en este objeto
				instance=AddBehaviourToThis(t);
			}
			if (instance!=null)
			{
				bh.Instance=instance;
			}
		}
	}
	
	/// <summary>
	/// Returns null here; a subclass that can attach components returns the created instance.
	/// </summary>
	protected virtual object AddBehaviourToChild(ViewItem child,Type behaviourClass)
	{
		return null;
	}
	
	/// <summary>
	/// Returns null here, so behaviours without a Target attach nothing unless a subclass overrides
	/// this.
	/// </summary>
	protected virtual object AddBehaviourToThis(Type behaviourClass)
	{
		return null;
	}
	
	/// <summary>
	/// Manages the template.
	/// </summary>
	public virtual void ManageTemplate()
	{
		if (!string.IsNullOrEmpty(TemplateName))
		{
			// For example, Template="Door" looks up ViewDoor; a missing type is reported rather
			// than thrown.
			Type t=ReflectionUtils.GetTypeUsingAssembly("View" + TemplateName,this);
			if (t!=null)
			{
				Template=Activator.CreateInstance(t) as IViewTemplate;
				Template.InitializeView(this);
			}
			else
			{
				ApplicationManager.Error(this + ">Can't find Template called '" + TemplateName + "'");
			}
		}
	}
	
	/// <summary>
	/// Gets the child.
	/// 
	/// Implements the find based on id on this object
	/// </summary>
	/// <returns>
	/// The child.
	/// </returns>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	public virtual ViewItem GetChild(string id)
	{
		// Returns null here, so behaviours with a Target attach nothing unless a subclass
		// overrides this.
		return null;
	}
	
	/// <summary>
	/// Processes the params.
	/// </summary>
	protected void ProcessParams()
	{
		// Built once. CreateFromCSV also adds the group to Parameters.LastCreated, so a parameter
		// sheet must have been created first.
		if (_params!=null) return;
		_params=ParamsGroup.CreateFromCSV(ID,_paramsDefault,_paramsString);
	}
	
	/// <summary>
	/// Gets the param.
	/// </summary>
	/// <returns>
	/// The param.
	/// </returns>
	/// <param name='key'>
	/// Key.
	/// </param>
	public string GetParam(string key)
	{
		ProcessParams();
		// Concatenating with the empty string turns the value into text. A key missing everywhere
		// yields empty text.
		return string.Empty + _params.GetValue(key);
	}
	
	/// <summary>
	/// Sets the param.
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='val'>
	/// Value.
	/// </param>
	public void SetParam(string key,string val)
	{
		ProcessParams();
		// Writes to the item found through Get, which may belong to the default group, and so
		// changes that value for every item sharing that default.
		_params.SetValue(key,val);
	}
	
	/// <summary>
	/// Copies the param.
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='fromitem'>
	/// Fromitem.
	/// </param>
	public void CopyParam(string key,ViewItem fromitem)
	{
		ProcessParams();
		// Copies the other item's resolved text, with bracket placeholders already substituted.
		SetParam(key,fromitem.GetParam(key));
	}
	
	/// <summary>
	/// Launchs the event.
	/// </summary>
	/// <param name='EventName'>
	/// Event name.
	/// </param>
	public void LaunchEvent(string EventName)
	{
		if (Script==null) return;
		if (Script.Events==null) return;
		foreach (ScriptEvent se in Script.Events)
		{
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
			if (se.Name==scriptEvent.Name && se.Processed==true)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// These signatures fit EventHandler-style events, so they can be subscribed directly. Each
	/// handler maps to a fixed script event name, and hInput maps to "InputText".
	/// </summary>
	public virtual void hMouseUp(object sender,EventArgs args)
	{
		LaunchEvent("MouseUp");
	}
	
	public virtual void hMouseDown(object sender,EventArgs args)
	{
		LaunchEvent("MouseDown");
	}
	
	public virtual void hDrop(object sender,EventArgs args)
	{
		LaunchEvent("Drop");
	}
	
	public virtual void hInput(object sender,EventArgs args)
	{
		LaunchEvent("InputText");
	}
	
}
