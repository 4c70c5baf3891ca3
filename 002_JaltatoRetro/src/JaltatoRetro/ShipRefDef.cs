/*
 * Maps a ship reference and its quantity range from XML.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace JaltatoRetro{
	public class ShipRefDef {
        [XmlAttribute("Ref")]
        public string shipName;

        [XmlIgnore()]
        public string[] ships{
            get{
                // Splits on commas without trimming and makes a new array on each read: "A, B"
                // gives "A" and " B".
                return shipName.Split(',');
            }
        }

        [XmlElement("Qty")]
        public ShipAttribute qty;
	
	}


    public class ShipAttribute {
        [XmlAttribute("Min")]
        public float min;

        [XmlAttribute("Max")]
        public float max;

        [XmlAttribute("DifficultyFactor")]
        public float difficultyFactor;

        public float GetCurrentValue(){
            // Scales min, then clamps: min 2, max 5 and factor 3 give 6, which is returned as 5.
            float val = min;
            val *= this.difficultyFactor;
            val = Mathf.Clamp(val, min, max);

            return val;
        }
    }
}
