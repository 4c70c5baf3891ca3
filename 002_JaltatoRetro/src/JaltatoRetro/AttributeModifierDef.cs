using System.Collections.Generic;
using System.Xml.Serialization;

namespace JaltatoRetro
{
	/// <summary>
	/// One change of a ship attribute, read from an AttributeModifier XML element. The static tags
	/// are the group IDs looked up when the matching event happens.
	/// </summary>
	public class AttributeModifierDef
	{
		public static string COLLISIONENTER_VS_DIFFERENT_TAG = "CollisionEnterVsDifferentTag";
		public static string COLLISIONENTER_VS_FRIENDLY_TAG = "CollisionEnterVsFriendlyTag";
		public static string COLLISIONSTAY_VS_DIFFERENT_TAG = "CollisionStayVsDifferentTag";
		public static string COLLISIONSTAY_VS_FRIENDLY_TAG = "CollisionStayVsFriendlyTag";
		public static string ONDESTROY_DIFFERENT_TAG = "OnDestroyDifferentTag";
		
		[XmlAttribute("Attribute")]
		public string attributeToChange;
		
		/// <summary>
		/// Operation name, compared in lower case by AttributeModifier_Base.
		/// </summary>
		[XmlAttribute("Operation")]
		public string operationString;
		
		[XmlAttribute("Value")]
		public string valueString = "0";
		
		/// <summary>
		/// "OneShot" applies the change once.
		/// </summary>
		[XmlAttribute("Effect")]
		public string effectString = string.Empty;
		
		[XmlAttribute("Duration")]
		public string durationString = "0";
		
		[XmlAttribute("End")]
		public string endString = string.Empty;
		
		[XmlAttribute("Frequency")]
		public float frequency;
		
		/// <summary>
		/// Comma-separated names of filter methods of the modifier class.
		/// </summary>
		[XmlAttribute("Filters")]
		public string filtersString;
		
		[XmlAttribute("ExclusiveTag")]
		public string exclusiveTag;
	}
	
	/// <summary>
	/// Modifiers applied together when the event named by ID happens.
	/// </summary>
	public class AttributeModifierGroupDef
	{
		[XmlAttribute("ID")]
		public string ID;
		
		[XmlElement("AttributeModifier")]
		public List<AttributeModifierDef> attributeModifierList = new List<AttributeModifierDef>();
		
		/// <summary>
		/// The group with the ID, the last one where several share it; null when none has it.
		/// </summary>
		public static AttributeModifierGroupDef FindByID(AttributeModifierGroupDef[] groups, string groupID)
		{
			AttributeModifierGroupDef found = null;
			if (groups != null)
			{
				foreach (AttributeModifierGroupDef group in groups)
				{
					if (group.ID == groupID) found = group;
				}
			}
			return found;
		}
	}
}
