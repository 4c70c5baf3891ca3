/*
 * Describes a weapon from XML: its bullet shooters, duration, ammo limit, attributes and fire
 * checks.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace JaltatoRetro{
    [XmlType("WeaponDef")]
    public class WeaponDef {
        [XmlAttribute("Name")]
        public string name;

        [XmlAttribute("ViewClass")]
        public string viewClassName;

        [XmlAttribute("Tag")]
        public string Tag;

        /// <summary>
        /// Each BulletShooter child inside a BulletShooters element becomes one array entry; the
        /// array is null when that wrapper element is absent.
        /// </summary>
        [XmlArray("BulletShooters")]
        [XmlArrayItem("BulletShooter")]
        public BulletShooterDef[] shooters;

        [XmlElement("Duration")]
        public string duration;

        /// <summary>
        /// Kept as text, defaulting to "false" when the attribute is missing.
        /// </summary>
        [XmlAttribute("IsBomb")]
        public string isBomb = "false";

        [XmlElement("AmmoLimit")]
        public float ammoLimit;
        
        [XmlElement("Attributes")]
        public AttributeGroupDef attributes;

        [XmlElement("FireChecks")]
        public FireCheckDef fireCheck;
    }

    [XmlType("BulletShooter")]
    public class BulletShooterDef{
        [XmlAttribute("BulletClass")]
        public string bulletClassName;
        
        [XmlAttribute("Delay")]
        public float delay;
        
        [XmlAttribute("Frequency")]
        public float shotFrequency;

        /// <summary>
        /// This field is filled from the element's text content, not from an attribute.
        /// </summary>
        [XmlText()]
        public string transformChildPath;
        

    }
}
