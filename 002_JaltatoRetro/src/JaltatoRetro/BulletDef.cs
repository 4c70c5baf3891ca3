/*
 * Describes a bullet type loaded by XmlSerializer: XML attributes land in public string fields,
 * and typed getters parse them on first read and cache the result. Wobble vectors, color and scale
 * are converted through helper parsers. Modifier groups arrive as an array, are wrapped in a list
 * on demand, and can be looked up by ID through a dictionary built on the first lookup.
 */
using UnityEngine;
using System.Xml.Serialization;
using ZallaDex.Utils;
using System.Collections.Generic;

namespace JaltatoRetro{
    [XmlType("BulletDef")]
    public class BulletDef {
        [XmlAttribute("Name")]
        public string name;

        [XmlAttribute("BulletPrefab")]
        public string bulletPrefab;

        [XmlAttribute("WobbleScaleMin")]
        public string wobbleScaleMin;
        /// <summary>
        /// An x of 64000 marks the cache as unparsed, so a string whose parsed x is exactly 64000
        /// is parsed again on every read.
        /// </summary>
        protected Vector3 _wobbleScaleMin = new Vector3(64000f, 0, 0);
        public Vector3 wobbleScaleMinVect{
            get{
                if(this._wobbleScaleMin.x != 64000f) return this._wobbleScaleMin;
                this._wobbleScaleMin = StringUtils.stringToVector3(this.wobbleScaleMin);
                return this._wobbleScaleMin;
            }
        }
        [XmlAttribute("WobbleScaleMax")]
        public string wobbleScaleMax;
        /// <summary>
        /// Uses the same 64000 sentinel as the minimum vector.
        /// </summary>
        protected Vector3 _wobbleScaleMax = new Vector3(64000f, 0, 0);
        public Vector3 wobbleScaleMaxVect{
            get{
                if(this._wobbleScaleMax.x != 64000f) return this._wobbleScaleMax;
                this._wobbleScaleMax = StringUtils.stringToVector3(this.wobbleScaleMax);
                return this._wobbleScaleMax;
            }
        }
        [XmlAttribute("WobbleScaleSpeed")]
        public string wobbleScaleSpeed;
        protected Vector3 _wobbleScaleSpeed = new Vector3(64000f, 0, 0);
        public Vector3 wobbleScaleSpeedVect{
            get{
                if(this._wobbleScaleSpeed.x != 64000f) return this._wobbleScaleSpeed;
                this._wobbleScaleSpeed = StringUtils.stringToVector3(this.wobbleScaleSpeed);
                return this._wobbleScaleSpeed;
            }
        }


        [XmlAttribute("ViewClass")]
        public string viewClassName;

        [XmlAttribute("Hittable")]
        public string hittable;

        [XmlAttribute("Color")]
        public string ColorString;
        protected UnityEngine.Color _color = Color.black;
        protected bool _colorSet = false;
        /// <summary>
        /// Parsed once: a null or empty ColorString yields black, and edits to ColorString after
        /// the first read are not seen.
        /// </summary>
        public UnityEngine.Color color{
            get{ 
                if(!this._colorSet){
                    if(string.IsNullOrEmpty(this.ColorString)){
                        this._color = Color.black;
                    }else{
                        this._color = CommonUtils.GetColorFromCSV(this.ColorString);
                    }
                }

                this._colorSet = true;
                return _color;
            }
        }

        [XmlAttribute("Scale")]
        public string ScaleString;
        protected bool _scaleSet = false;
        protected Vector3 _scale = Vector3.one;
        /// <summary>
        /// A null or empty ScaleString gives Vector3.one; as with color, the first result is kept
        /// from then on.
        /// </summary>
        public Vector3 scale{
            get{
                if(!this._scaleSet){
                    if(string.IsNullOrEmpty(this.ScaleString)){
                        this._scale = Vector3.one;
                    }else{
                        this._scale= CommonUtils.GetVector3FromCSV(this.ScaleString);
                    }
                    this._scaleSet = true;
                }
                return this._scale;
            }
        }

        [XmlAttribute("Rotation")]
        public string RotationString;
        
        /// <summary>
        /// Bool XML attributes accept xs:boolean text such as true, false, 1 or 0; anything else
        /// makes deserialization fail.
        /// </summary>
        [XmlAttribute("DestroyOutScreen")]
        public bool destroyOutScreen;

        [XmlAttribute("MuzzlePrefab")]
        public string MuzzlePrefabName;

        [XmlAttribute("HitGfx")]
        public string HitGfx;

        [XmlAttribute("Sfx")]
        public string Sfx;

        [XmlAttribute("ExplosionSfx")]
        public string ExplosionSfx;

        [XmlAttribute("IgnoreShieldCollision")]
        public bool ignoreShieldCollision;

        [XmlElement("Attributes")]
        public AttributeGroupDef attributes;


        [XmlElement("AttributeModifiers")]
        public AttributeModifierGroupDef[] attributeModifierArray;
        [XmlIgnore()]
        protected List<AttributeModifierGroupDef> _attributeModifierGroupList;
        /// <summary>
        /// XmlIgnore keeps this list and its cache out of serialization, so only the array is read
        /// from XML.
        /// </summary>
        [XmlIgnore()]
        public List<AttributeModifierGroupDef> attributeModifierGroupList{
            get{
                // Built once by copying the array's elements, so adding to the list leaves
                // attributeModifierArray unchanged; a missing element gives an empty list.
                if(this._attributeModifierGroupList == null){
                    this._attributeModifierGroupList = this.attributeModifierArray == null ? 
                        new List<AttributeModifierGroupDef>() : 
                        new List<AttributeModifierGroupDef>(this.attributeModifierArray);
                }
                return this._attributeModifierGroupList;
            }
            set{
                this._attributeModifierGroupList = value;
            }
        }

        protected Dictionary<string, AttributeModifierGroupDef> _attributeModifiersGroups;
        public AttributeModifierGroupDef GetAttributeModifiersGroupByID(string groupID){
            // The index is built on the first call only, so groups added, or a list set,
            // afterwards are not indexed. With duplicate IDs, the last group is kept.
            if(this._attributeModifiersGroups == null){
                this._attributeModifiersGroups = new Dictionary<string, AttributeModifierGroupDef>();
                foreach(AttributeModifierGroupDef attributeModifiersGroup in this.attributeModifierGroupList){
                    this._attributeModifiersGroups[attributeModifiersGroup.ID] = attributeModifiersGroup;
                }
            }
            // Unknown IDs give null, so callers must check the result.
            if(this._attributeModifiersGroups.ContainsKey(groupID)) return this._attributeModifiersGroups[groupID];
            return null;
        }
    }   
}
