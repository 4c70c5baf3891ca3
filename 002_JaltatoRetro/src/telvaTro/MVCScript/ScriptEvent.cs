/*
 * Binds an XML-declared event name to a handler script on the owning item. Initialize registers
 * the event with the IScriptManager service, which subscribes to the item's C# event of the same
 * name. Dispatch raises that event by reading the non-public instance field named Name, on the
 * item's own type or its direct base type, and invoking its delegate with this event. Both paths
 * require Parent and Parent.Parent to be set.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Reflection;
using telvaTro.States;

namespace telvaTro.MVCScript
{
	/// <summary>
	/// Script event.
	/// 
	/// This is a serializable class, do not Implement or inherit MonoBehaviour
	/// </summary>	
	
	[XmlType("Event")]
	public class ScriptEvent:ScriptElement
	{
		// attributes
		[XmlAttribute("Name")]
		public string Name=string.Empty;
		
		[XmlAttribute("Handler")]
		public string Handler=string.Empty;
		
		[XmlAttribute("Params")]
		public string Params=string.Empty;
		
		[XmlIgnore]
		public bool Processed=false;
		
		// constructor
		public ScriptEvent ()
		{
		}
		
		public override void Initialize ()
		{
			base.Initialize ();
			IScriptManager scriptManager=ApplicationManager.Services.Get<IScriptManager>() as IScriptManager;
			scriptManager.AddScriptEventListener(this);
		}
		
		// methods
		public void Dispatch()
		{
			IScriptable context=Parent.Parent as IScriptable;
			
			FieldInfo fi=context.GetType().GetField(Name,BindingFlags.NonPublic | BindingFlags.Instance);
			if (fi==null) 
			{ 
				// Only one level of inheritance is searched.
				fi=context.GetType().BaseType.GetField(Name,BindingFlags.NonPublic | BindingFlags.Instance);
			}
			
			if (fi!=null)
			{
				object fiValue=fi.GetValue(context);
				if (fiValue!=null)
				{
					fiValue.GetType().GetMethod("Invoke").Invoke(fiValue,new object[]{this});
				}
			}
		}
	}
}
