using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace JaltatoRetro
{
	/// <summary>
	/// Shield definition, cached and shared like the other defs.
	/// </summary>
	public class ShieldDef : StateScriptableObjectDef
	{	
		[XmlAttribute("Name")]
		public string name;
		
		[XmlAttribute("ViewClass")]
		public string viewClassName;
		
		[XmlAttribute("ViewClassParams")]
		public string viewClassParamsString;
		
		/// <summary>
		/// Zero, empty or not a number: the shield never runs out.
		/// </summary>
		[XmlElement("Duration")]
		public string duration;
		
		[XmlIgnore]
		protected Dictionary<string,string> _viewClassParams;
		
		/// <summary>
		/// "key=value;" pairs of ViewClassParams, parsed once.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string,string> viewClassParams
		{
			get
			{
				if (_viewClassParams == null)
				{
					_viewClassParams = CommonUtils.GetKeyValueFromCSV(viewClassParamsString);
				}
				
				return _viewClassParams;
			}
		}
		
		#region ATTRIBUTES
		[XmlElement("Attributes")]
		public AttributeGroupDef attributes;
		
		[XmlElement("AttributeModifiers")]
		public AttributeModifierGroupDef[] attributeModifierArray;
		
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
		/// Unknown IDs return null; with duplicate IDs the last group wins.
		/// </summary>
		public AttributeModifierGroupDef GetAttributeModifiersGroupByID(string groupID)
		{
			return AttributeModifierGroupDef.FindByID(attributeModifierArray, groupID);
		}
		
		/// <summary>
		/// Returns the cached shield def, so one instance is shared by every caller.
		/// </summary>
		protected override StateScriptableObjectDef GetDefOfSameType(string defName)
		{
			return JaltatoRetroDef.Self.GetShieldDef(defName);
		}
	}
}
