/*
 * Applies a timed change to one float attribute of the ship this component is attached to. The
 * constructor registers the modifier as a process, but each Update does nothing until a parent
 * ship is set. On the first attached Update it caches the parsed definition values and resolves
 * filter methods by name. After that, Modify runs every def.frequency seconds: it passes the
 * configured value through the filters, then adds, subtracts or sets it and clamps the result to
 * the attribute's range. When the lifetime reaches the duration, End can roll back the accumulated
 * change, and the process is stopped.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;
using telvaTro.Processes;
using System;

namespace JaltatoRetro
{
    public class AttributeModifier_Base : ShipLogicComponent, IProcess
    {
        protected AttributeModifierDef _def;
        protected bool _isOneShot;
        protected float _duration;
        protected AttributeLogic _attributeToModify;
        protected float _val;
        protected string _endString;

        protected float _lifeTime;
        protected float _frequency;
        protected float _count;
        protected float _valueDelta;
        protected bool _attached = false;
        /// <summary>
        /// Working amount for the current tick. Modify resets it to _val, the filter methods then
        /// rewrite it in place, and only after that does the operation read it.
        /// </summary>
        protected float currentModifierVal;

        protected string _operation = string.Empty;

        /// <summary>
        /// Filters run in list order. DifficultyFilter is appended after the listed ones, so it
        /// sees the value they have already changed.
        /// </summary>
        protected List<MethodInfo> _filtersMethods = new List<MethodInfo>();

        public AttributeModifier_Base(AttributeModifierDef def_)
        {
            _def = def_;
            Initialize();
        }

        public bool ignorePause { get { return false; } }
        public AttributeModifierDef def { get { return _def; } }

        public void Initialize()
        {
            ApplicationManager.Run(this);
        }

        public void Update()
        {
            if (parentShip == null)
            {
                return;
            }

            // This runs before the timer step, so on the first attached frame _frequency is
            // already primed to def.frequency and Modify fires at once. Later ticks come every
            // def.frequency seconds.
            CreateShortCut();

            _frequency += Time.deltaTime;

            if (_frequency >= def.frequency)
            {
                Modify();
                _frequency = 0.0f;
            }


            // _count is bumped after Modify, so the first Modify sees 0. A one-shot modifier
            // therefore applies on that first tick only.
            _count++;
            _lifeTime += Time.deltaTime;

            // With a duration of 0, the modifier applies once and ends in the same frame.
            if (_lifeTime >= _duration)
            {
                End();
                ApplicationManager.Stop(this);
            }
        }

        public void Destroy()
        {
            RemoveFromShip(parentShip);
        }

        public override void AddToShip(GenericLogicShip ship)
        {
            // An empty or missing exclusiveTag disables this check. Otherwise, if a modifier with
            // the same tag is already among the ship's components, this one is not added, and the
            // earlier one keeps its effect.
            if (!string.IsNullOrEmpty(def.exclusiveTag))
            {
                List<IShipLogicComponent> modifiers = ship.GetComponentsOfType(typeof(AttributeModifier_Base));
                foreach (AttributeModifier_Base modifier in modifiers)
                {
                    if (modifier.def.exclusiveTag == def.exclusiveTag)
                    {
                        return;
                    }
                }
            }

            base.AddToShip(ship);
        }

        protected void CreateShortCut()
        {
            if (!_attached)
            {
                // The effect string is compared exactly, so only "OneShot" with that casing
                // counts. The operation and end strings are lowercased, so they match in any
                // casing.
                _isOneShot = _def.effectString == "OneShot";
                // float.Parse throws on text that is not a number, and that exception propagates
                // out of Update.
                _duration = float.Parse(_def.durationString);
                _attributeToModify = parentShip.attributes.GetAttribute(_def.attributeToChange);
                _operation = _def.operationString.ToLower();
                _val = float.Parse(_def.valueString);
                _endString = _def.endString.ToLower();
                _frequency = _def.frequency;

                // Each comma-separated name is looked up as a public method on the runtime type,
                // and names with no match are dropped without error. Names are not trimmed, so a
                // space after a comma makes that lookup miss.
                if (_def.filtersString != null)
                {
                    string[] filters = _def.filtersString.Split(',');
                    foreach (string filter in filters)
                    {
                        MethodInfo method = base.GetType().GetMethod(filter);
                        if (method != null)
                        {
                            _filtersMethods.Add(method);
                        }
                    }
                }

                //if damages Health Attribute, add Difficulty filter.
                if (def.attributeToChange== "Health" && _operation == "sub")
                {
                    _filtersMethods.Add(base.GetType().GetMethod("DifficultyFilter"));
                }
            }
            // Set after the block so the caching happens once per instance, even when the
            // attribute lookup failed.
            _attached = true;

            // A failed first lookup is retried on every later frame until the attribute exists.
            // While it is null, Modify and End skip their work.
            if (_attributeToModify == null)
            {
                _attributeToModify = parentShip.attributes.GetAttribute(_def.attributeToChange);
            }
        }

        protected void Modify()
        {
            if (_isOneShot && _count > 0)
            {
                return;
            }

            if (_attributeToModify == null)
            {
                return;
            }

            // The value is read fresh on each tick, so changes made by other code between ticks
            // are kept and built upon.
            float originalVal = _attributeToModify.floatValue;
            float attrVal = originalVal;
            currentModifierVal = _val;

            //apply filters
            foreach (MethodInfo filter in _filtersMethods)
            {
                filter.Invoke(this, null);
            }

            #region Execute
            // Any operation other than sub, add or set leaves attrVal at the original value before
            // clamping.
            switch (_operation)
            {
                case "sub":
                    attrVal = Sub(originalVal);
                    break;
                case "add":
                    attrVal = Add(originalVal);
                    break;
                case "set":
                    attrVal = Set(originalVal);
                    break;
            }
            #endregion

            #region Checks

            attrVal = Mathf.Clamp(attrVal, _attributeToModify.def.minFloatValue, _attributeToModify.def.maxFloatValue);
            // The delta is taken after clamping, so a rollback reverses only what was applied.
            // For example 80 + 50 clamped to 100 records 20, and rolling back gives 80.
            _valueDelta += (attrVal - originalVal);

            #endregion
        
            _attributeToModify.floatValue = attrVal;
        }

        protected void End()
        {
            if (_attributeToModify == null)
            {
                return;
            }

            // Rollback subtracts the sum of every tick's clamped delta, then clamps again. For
            // example, three add ticks of 10 from 50 reach 80 and record 30, so rollback returns
            // to 50, keeping any change other code made in between. Any other end string leaves
            // the final value in place.
            if (_endString == "rollback")
            {
                _attributeToModify.floatValue -= _valueDelta;
                _attributeToModify.floatValue = Mathf.Clamp(_attributeToModify.floatValue, _attributeToModify.def.minFloatValue, _attributeToModify.def.maxFloatValue);
            }
        }

        public float Sub(float currentAttributeValue)
        {
            return currentAttributeValue - currentModifierVal;
        }

        public float Add(float currentAttributeValue)
        {
            return currentAttributeValue + currentModifierVal;
        }

        public float Set(float currentAttributeValue)
        {
            return currentModifierVal;
        }

        protected AttributeLogic __damageAttributeLogic;

        /// <summary>
        /// Reduces currentModifierVal by DamageReduction percent, capped at 100. A value of 40 with
        /// reduction 25 loses 10 and becomes 30, and a reduction of 150 removes all of it. The
        /// attribute is looked up until found and then cached. When the ship has none, the value is
        /// left unchanged.
        /// </summary>
        public void DamageReductionFilter() //Filter a damage before aplly it. Reduce damage value if exists damages reduction attribute.
        {
            if (__damageAttributeLogic == null)
            {
                __damageAttributeLogic = parentShip.attributes.GetAttribute("DamageReduction");
            }

            if (__damageAttributeLogic != null)
            {
                float damageReduction = __damageAttributeLogic.floatValue;

                if (damageReduction > 100) //Use 100 as Max
                {
                    damageReduction = 100;
                }

                float damageReductionVal = (currentModifierVal / 100) * damageReduction;

                if (damageReduction != 0)
                {
                    currentModifierVal -= damageReductionVal;
                }
            }
        }

        /// <summary>
        /// Scales currentModifierVal by a difficulty multiplier chosen by ship type. Player ships
        /// use DamageMultiplier, enemy ships use PlayerDamageMultiplier, and other ship types are
        /// left unchanged.
        /// </summary>
        public void DifficultyFilter()
        {
            if (parentShip is PlayerLogicShip)
            {
                currentModifierVal *= JaltatoRetroOptions.currentDifficulty.DamageMultiplier;
            }
            else if (parentShip is EnemyLogicShip)
            {
                currentModifierVal *= JaltatoRetroOptions.currentDifficulty.PlayerDamageMultiplier;
            }
        
        }

        public override string ToString()
        {
            return "AttributeModifier [" + def.attributeToChange + "]";
        }
    }
}
