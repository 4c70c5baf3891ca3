/*
 * Keeps a name-keyed set of AttributeLogic objects: every attribute is in _all, and those of type
 * Float are also in _floats. Most accessors create a missing name on demand as a Float starting at
 * 0, so writes, arithmetic, copies and Unserialize never fail on unknown names. GetFloat,
 * GetString and HasAttribute only read. Values given as strings go through float.Parse, which
 * throws on text that isn't a number.
 */
using UnityEngine;
using System.Collections.Generic;

namespace JaltatoRetro{
    public class AttributesGroupLogic{
        protected Dictionary<string, AttributeLogic> _floats = new Dictionary<string, AttributeLogic>();
        protected Dictionary<string, AttributeLogic> _all = new Dictionary<string, AttributeLogic>();
        
        
        public static AttributesGroupLogic CreateFromDef(AttributeGroupDef def){
            AttributesGroupLogic attributeGroup = new AttributesGroupLogic();

            if(def != null){
                for(int i=0; i<def.attributeList.Count; i++){
                    AttributeLogic attributeInstance = AttributeLogic.CreateFromDef(def.attributeList[i]);
                    attributeGroup.AddAttribute(attributeInstance);
                }
            }
            return attributeGroup;
        }

        

        protected void AddAttribute(AttributeLogic attributeInstance){
            // Because this is indexer assignment, a later attribute with the same name replaces
            // the earlier one in both maps.
            this._all[attributeInstance.name] = attributeInstance;
            if(attributeInstance.type == "Float"){
                this._floats[attributeInstance.name] = attributeInstance;
            }
        }

        /// <summary>
        /// Unknown names are created as Float 0 and added to _all and _floats, so GetFloat sees
        /// them.
        /// </summary>
        public AttributeLogic GetAttribute(string attributeName){
            if(!this._all.ContainsKey(attributeName)){
                AttributeDef def = new AttributeDef();
                def.name = attributeName;
                def.typeString = "Float";
                def.valueString = "0";

                AttributeLogic logic = AttributeLogic.CreateFromDef(def);
                logic.floatValue = 0;
                this._all[attributeName] = logic;
                this._floats[attributeName] = logic;
            }
            return this._all[attributeName];
        }

        public bool HasAttribute(string attributeName){
            return this._all.ContainsKey(attributeName);
        }

        public string GetString(string attributeName, string val){
            // Returns the def's text, not the current value, so changes made through SetFloat or
            // arithmetic are not seen here; an unknown name returns val.
            if(this._all.ContainsKey(attributeName)){
                return this.GetAttribute(attributeName).def.valueString;
            }
            return val;
        }

        public float GetFloat(string attributeName, float defaultValue = 0f){
            // Unlike GetAttribute, this never creates an entry, and non-Float attributes give
            // defaultValue.
            if(this._floats.ContainsKey(attributeName)){
                return this._floats[attributeName].floatValue;
            }
            return defaultValue;
        }

        /// <summary>
        /// Missing attributes are created through GetAttribute, so they have a def and are in
        /// _all as well as _floats.
        /// </summary>
        public void SetFloat(string attributeName, float val){
            // An existing non-Float attribute from _all is reused here and added to _floats.
            if(!this._floats.ContainsKey(attributeName)){
                AttributeLogic logic = this.GetAttribute(attributeName);
                logic.name = attributeName;
                logic.floatValue = val;
                this._floats[attributeName] = logic;
            }
            this._floats[attributeName].floatValue = val;
        }

        public string GetFloatAsString(string attributeName, string defaultString){
            // defaultString is parsed before the lookup, so it must be a number even when the
            // attribute exists; for example, a stored 2.5 is returned as "2.5".
            return string.Empty + this.GetFloat(attributeName, float.Parse(defaultString));
        }

        public void RevertAllAttributesToDef(){
            // Each attribute is reset to its def, so ones created on demand go back to 0, and
            // OnValueChange fires wherever the value differs.
            foreach(AttributeLogic attribute in this._all.Values){
                attribute.RevertToDef();
            }
        }


        public void CopyFrom(AttributesGroupLogic otherAttriubuteGroup){
            foreach(AttributeLogic attriubute in otherAttriubuteGroup._all.Values){
                // Names come from the other group's defs; missing names are created here, and
                // entries found only in this group are left untouched.
                string attributeName = attriubute.def.name;
                this.GetAttribute(attributeName).SetFloat(attriubute.floatValue);
            }
        }

        public void CopyFromAddingFloatValues(AttributesGroupLogic otherAttriubuteGroup){
            foreach(AttributeLogic attriubute in otherAttriubuteGroup._all.Values){
                string attributeName = attriubute.def.name;
                // Adds rather than replaces: with 3 here and 2 there, the result is 5; a name
                // absent here starts at 0 and ends at 2.
                this.GetAttribute(attributeName).AddFloat(attriubute.floatValue);
            }
        }

        public void AddToAttribute(string attributeName, string val){
            this.GetAttribute(attributeName).floatValue += float.Parse(val);
        }

        public void SubFromAttribute(string attributeName, string val){
            this.GetAttribute(attributeName).floatValue -= float.Parse(val);
        }

        public void MulAttribute(string attributeName, string val){
            this.GetAttribute(attributeName).floatValue *= float.Parse(val);
        }

        /// <summary>
        /// Any value equal to zero is skipped.
        /// </summary>
        public void DivAttribute(string attributeName, string val){
            float divisor = float.Parse(val);
            // Because this returns before GetAttribute, a zero divisor doesn't create the
            // attribute either.
            if(divisor == 0) return;

            this.GetAttribute(attributeName).floatValue /= divisor;
        }

        public void SetAttribute(string attributeName, string val){
            this.GetAttribute(attributeName).floatValue = float.Parse(val);
        }

        public string Serialize(){
            string str = string.Empty;
            foreach(AttributeLogic attribute in this._all.Values){
                // The output looks like hp=10;speed=2.5; in dictionary enumeration order, with
                // numbers formatted by the current culture.
                str += attribute.name + "=" + attribute.floatValue + ";";
            }
            return str;
        }

        public void Unserialize(string str){
            // Every parsed key is created if missing and set through float.Parse; attributes whose
            // keys are absent from the text keep their values.
            Dictionary<string, string> keyValuesDict = CommonUtils.GetKeyValueFromCSV(str);
            foreach(string attributeName in keyValuesDict.Keys){
                this.GetAttribute(attributeName).floatValue = float.Parse(keyValuesDict[attributeName]);
            }
        }

        public override string ToString(){
            // One name:value line per attribute follows the header.
            string str = "[ATTRIBUTES]\n";
            foreach(AttributeLogic attribute in this._all.Values){
                str += string.Empty + attribute.name + ":" + attribute.floatValue + "\n";
            }
            return str;
        }




	}
}
