/*
 * Holds a scripted item's ID, events, behaviours and parameter entries, filled by XmlSerializer.
 * The owning item sets Parent first and then calls Initialize. Initialize points each event and
 * behaviour back to this script and initializes it, which lets ScriptEvent.Initialize reach the
 * owning item.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using telvaTro.States;

namespace telvaTro.MVCScript
{
	/// <summary>
	/// Script.
	/// 
	/// This is a serializable class, do not Implement or inherit MonoBehaviour
	/// </summary>
	public class Script
	{
		// attributes
		[XmlIgnore]
		public IScriptable Parent;
		protected bool _initialized;
		
		// constructor
		public Script ()
		{
			
		}
		
		// properties
		[XmlElement("ID")]
		public string ID
		{
			get;
			set;
		}
		
		[XmlElement("Event")]
		public List<ScriptEvent> Events
		{
			get;
			set;
		}
		
		[XmlElement("Behaviour")]
		public List<ScriptBehaviour> Behaviours
		{
			get;
			set;
		}
		
		[XmlElement("Params")]
		public List<ScriptParams> Params
		{
			get;
			set;
		}
		
		// methods
		public void Initialize ()
		{
			// Runs only once. Missing XML elements become empty lists, so later loops over Events
			// and Behaviours need no null checks.
			if (_initialized) return;
			if (Events==null) { Events=new List<ScriptEvent>(); }
			foreach (ScriptEvent ev in Events)
			{
				ev.Parent=this;
				ev.Initialize();
			}
			
			if (Behaviours==null) { Behaviours=new List<ScriptBehaviour>(); }
			foreach (ScriptBehaviour bh in Behaviours)
			{
				bh.Parent=this;
				bh.Initialize();
			}
			
			_initialized=true;
		}
		
	}
}
