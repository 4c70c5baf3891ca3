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
		
		[XmlIgnore]
		protected Dictionary<string,AttributeModifierGroupDef> _attributeModifiersGroups;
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
			if (_attributeModifiersGroups == null)
			{
				_attributeModifiersGroups = new Dictionary<string, AttributeModifierGroupDef>();
				
				if (attributeModifierArray != null)
				{
					foreach (AttributeModifierGroupDef amgd in attributeModifierArray)
					{
						_attributeModifiersGroups[amgd.ID] = amgd;
					}
				}
			}
			
			if (_attributeModifiersGroups.ContainsKey(groupID))
			{
				return _attributeModifiersGroups[groupID];
			}
			
			return null;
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
