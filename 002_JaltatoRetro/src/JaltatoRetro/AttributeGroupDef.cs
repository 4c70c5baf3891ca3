/*
 * Holds a group of AttributeDef entries read by XmlSerializer from repeated "Attribute" elements.
 * Two views are built lazily and cached: a list copied from the array, and a name-keyed dictionary
 * built from that list. Once built, neither view follows later changes to the array.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace JaltatoRetro
{
	
	public class AttributeGroupDef
	{
		[XmlElement("Attribute")]
		public AttributeDef[] attributeArray;
		
		[XmlIgnore]
		protected List<AttributeDef> _attributeList;
		[XmlIgnore]
		public List<AttributeDef> attributeList
		{
			get
			{
				if(_attributeList == null)
				{
					if(attributeArray == null)
					{
						_attributeList = new List<AttributeDef>();
					}
					else
					{
						_attributeList = new List<AttributeDef>(attributeArray);
					}
				}
				return _attributeList;
			}
			set
			{
				_attributeList = value;
			}
		}
		
		[XmlIgnore]
		protected Dictionary<String, AttributeDef> _attributeByID;
		[XmlIgnore]
		public Dictionary<String, AttributeDef> attributeByID
		{
			get
			{
				if(_attributeByID == null)
				{
					_attributeByID = new Dictionary<String, AttributeDef>();
					foreach(AttributeDef def in attributeList)
					{
						// Indexer assignment overwrites, so with duplicate names the last entry in
						// the list wins.
						_attributeByID[def.name] = def;
					}
				}
				return _attributeByID;
			}
		}
				
		public AttributeGroupDef()
		{
		}
	}
}
