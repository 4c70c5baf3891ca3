/*
 * Holds a weapon's fire conditions from XML; the two float checks keep -1 when their elements are
 * absent.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace JaltatoRetro
{
    [XmlType("FireCheck")]
    public class FireCheckDef
    {

        [XmlElement("OwnerIsOnScreen")]
        public bool ownerIsOnScreen;

        [XmlElement("OwnerAlreadyEnterOnScreen")]
        public float ownerAlreadyEnterOnScreen = -1;

        [XmlElement("TargetRange")]
        public float targetRange = -1;
    }
}
