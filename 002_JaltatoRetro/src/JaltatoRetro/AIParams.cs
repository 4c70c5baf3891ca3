/*
 * Maps the AIParams XML element and its LockOnTarget flag.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace JaltatoRetro{
    [XmlType("AIParams")]
	public class AIParams {
        [XmlElement("LockOnTarget")]
        public bool lockOnTarget;
	}
}
