/*
 * Holds one named numeric attribute built from an AttributeDef and tracks its current, original,
 * highest and lowest values. It raises OnValueChange on every actual change. CreateFromDef sets
 * def before Initialize copies name and type, and RevertToDef then parses the starting value, so
 * def must be set first.
 */
using UnityEngine;

namespace JaltatoRetro{
    public class AttributeLogic{
        public delegate void AttributeEvent(float oldValue, float newValue);
	
	    public AttributeDef def;

        public string name;
        public string type;

        public event AttributeEvent OnValueChange;

        protected float _floatValue;
        protected float _originalFloatValue;
        /// <summary>
        /// The sentinels start inverted so the first real change sets both extremes; a def value of
        /// 0 is no change from the initial 0, so both extremes stay at their sentinels.
        /// </summary>
        protected float _maxFloatValue = float.MinValue;
        protected float _minFloatValue = float.MaxValue;

        public static AttributeLogic CreateFromDef(AttributeDef def){
            AttributeLogic attribute = new AttributeLogic();
            attribute.def = def;
            attribute.Initialize();
            return attribute;
        }

        public float floatValue {
            get{ return this._floatValue; }

            set{
                float oldValue = this._floatValue;
                this._floatValue = value;
                // Writing the same value is ignored: no event fires and the extremes are not
                // updated.
                if(oldValue != this._floatValue){
                    if(this.OnValueChange != null){
                        this.OnValueChange(oldValue, this._floatValue);
                    }
                    
                    if(this._floatValue > this._maxFloatValue) this._maxFloatValue = this._floatValue;
                    if(this._floatValue < this._minFloatValue) this._minFloatValue = this._floatValue;
                    
                }
            }
        }

        public float originalFloatValue {
            get{ return this._originalFloatValue; }
        }

        public float maxReachedFloatValue {
            get{ return this._maxFloatValue; }
        }

        public float minReachedFloatValue {
            get{ return this._minFloatValue; }
        }

        public void Initialize(){
            this.name = this.def.name;
            this.type = this.def.typeString;
            this.RevertToDef();
        }

        public void RevertToDef(){
            // Only the Float type is handled; other types keep their values. float.Parse throws if
            // valueString is null or not a number.
            if(this.type == "Float"){
                this._originalFloatValue = float.Parse(this.def.valueString);
                this.floatValue = this._originalFloatValue;
            }
        }

        public void SetFloat(float val){
            this.floatValue = val;
        }

        public void AddFloat(float val){
            this.floatValue += val;
        }

        public void SubFloat(float val){
            this.floatValue -= val;
        }




    }
}
