using System.Xml;
using System.Xml.Serialization;

namespace JaltatoRetro
{
	/// <summary>
	/// Shield definition, cached and shared like the other defs.
	/// </summary>
	public class ShieldDef : StateScriptableObjectDef
	{	
		#region ATTRIBUTES
		[XmlElement("Attributes")]
		public AttributeGroupDef attributes;
		#endregion
		
		
		#region SCRIPTDEFS
		[XmlElement("ActivationAnimation")]
		public ShipScriptDef ActivationAnimationScript;
		
		[XmlElement("DeactivationAnimation")]
		public ShipScriptDef DeactivationAnimationScript;
		
		[XmlElement("Shielder")]
		public ShipScriptDef ShielderScript;
		#endregion
		
		/// <summary>
		/// Returns the cached shield def, so one instance is shared by every caller.
		/// </summary>
		protected override StateScriptableObjectDef GetDefOfSameType(string defName)
		{
			return JaltatoRetroDef.Self.GetShieldDef(defName);
		}
	}
}
