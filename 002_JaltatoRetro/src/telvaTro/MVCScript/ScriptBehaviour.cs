/*
 * Describes a behaviour declared in a script's XML. Initialize resolves Name to a Type through
 * ReflectionUtils and leaves Class null when no type is found. The view item later creates the
 * component and assigns it to Instance. Setting Instance copies the Params string into the
 * ScriptInstance so it can parse it. A value that is not a ScriptInstance is reported through
 * ApplicationManager.Error and Debug.LogError.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

namespace telvaTro.MVCScript
{
	/// <summary>
	/// Script behaviour.
	/// 
	/// This is a serializable class, do not Implement or inherit MonoBehaviour
	/// </summary>
	[XmlType("Behaviour")]
	public class ScriptBehaviour:ScriptElement
	{
		// attributes
		[XmlAttribute("Name")]
		public string Name=string.Empty;
		
		[XmlAttribute("Params")]
		public string Params=string.Empty;
		
		[XmlAttribute("Target")]
		public string Target=string.Empty;
		
		protected object _instance;
		
		[XmlIgnore]
		public Type Class;
		
		// constructor
		public ScriptBehaviour ()
		{
		}
		
		// properties
		[XmlIgnore]
		public object Instance
		{
			get
			{
				return _instance;
			}
			set
			{
				_instance=value;
				UpdateInstance();
			}
		}
		
		// methods
		public override void Initialize ()
		{
			base.Initialize ();
			
			Type t=ReflectionUtils.GetTypeUsingAssembly(Name,this);
			if (t!=null)
			{
				Class=t;
			}
			
		}
		
		protected void UpdateInstance()
		{
			try
			{
				ScriptInstance bhInstance=(ScriptInstance)Instance;
				bhInstance.Params=Params;
			}
			catch(Exception exc)
			{
				ApplicationManager.Error(this + ">" + exc.Message);
				Debug.LogError(exc);
			}
		}
	}
}
