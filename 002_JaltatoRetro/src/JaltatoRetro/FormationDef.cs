/*
 * Describes one formation read from XML: it names a template, that template's parameter string, a
 * movement and an attribute group. It also declares the parameter key names as constants.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace JaltatoRetro{
    public class FormationDef{

		/// <summary>
		/// Each constant's value is the key text itself, so changing a value changes the key, not
		/// just the C# name.
		/// </summary>
		public const string PARAM_CAPITALSHIPNAME = "CapitalGameObjectName";

        public const string PARAM_PARENTGAMEOBJECTNAME = "ParentGameObjectName";
        public const string PARAM_PLACEHOLDERPREFIX = "PlaceHolderName";

        public const string PARAM_VERTICAL_POSITION = "VerticalPosition";
        public const string PARAM_CIRCLE_RADIUS = "CircleRadius";
        public const string PARAM_CIRCLE_DEGREE = "CircleDegree";
        public const string PARAM_CIRCLE_ANGLE = "CircleAngle";
        public const string PARAM_CIRCLE_DIRECTION = "CircleDirection";


        public const string PARAM_FORMATION_DISTANCE = "FormationDistance";

        public const string PARAM_FORMATION_DX = "FormationDX";
        public const string PARAM_FORMATION_DY = "FormationDY";

        public const string PARAM_FORMATION_COLSIZE = "FormationColSize";

        public const string PARAM_FORMATION_OFFSET = "FormationOffset";
        public const string PARAM_FORMATION_OFFSETX = "FormationOffsetX";
        public const string PARAM_FORMATION_OFFSETY = "FormationOffsetY";

        public const string PARAM_FORMATION_RANDOM_DX = "FormationRandomDX";
        public const string PARAM_FORMATION_RANDOM_DY = "FormationRandomDY";


        public const string PARAM_FORMATION_SCALEMIN = "ScaleMin";
        public const string PARAM_FORMATION_SCALEMAX = "ScaleMax";
        public const string PARAM_FORMATION_SCALEHEALTH = "ScaleHealth";


        [XmlAttribute("ID")]
        public string ID;

        [XmlAttribute("Template")]
        public string TemplateName;

        /// <summary>
        /// Defaults to empty rather than null when the XML omits TemplateParams.
        /// </summary>
        [XmlAttribute("TemplateParams")]
        public string TemplateParamsString = string.Empty;

        /// <summary>
        /// True unless the XML sets ForcePosition, which must then be true, false, 1 or 0.
        /// </summary>
        [XmlAttribute("ForcePosition")]
        public bool ForcePosition = true;

        /// <summary>
        /// ForceDirection and LockScroll stay strings, null when absent, and are not parsed here.
        /// </summary>
        [XmlAttribute("ForceDirection")]
        public string ForceDirection;

        [XmlAttribute("LockScroll")]
        public string LockScroll;

        [XmlAttribute("Movement")]
        public string MovementName;

        /// <summary>
        /// Null when there is no Attributes element; AttributesGroupLogic.CreateFromDef accepts
        /// null and yields an empty group.
        /// </summary>
        [XmlElement("Attributes")]
        public AttributeGroupDef attributes;
    }
}
