/*
 * Reads a state-machine definition from XML: an ID, a first-state name, an optional parent
 * definition name and a list of states, each of which carries a script. Initialize fills ByID,
 * first with the parent definition's states and then with this definition's own states. It then
 * resolves each own state's Extends link by appending the base state's script conditions to the
 * deriving state's script. ByID and the merged scripts are only complete after Initialize has run.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using telvaTro.XMLScript;

[XmlRootAttribute("StateScriptableObject")]
public class StateScriptableObjectDef{
	[XmlAttributeAttribute("ID")]
	public string                                       ID = "A";
	[XmlAttributeAttribute("FirstState")]
	public string                                       FirstState = "0";
	
	
	[XmlAttributeAttribute("Extends")]
	public string                                       Extends;
	
	[XmlArray("States")]
    [XmlArrayItem("State")]
   	public StateScriptableObjectStateDef[]                StatesArray;
	
	[XmlIgnoreAttribute]
	protected List<StateScriptableObjectStateDef>         _states;
	
	[XmlIgnoreAttribute]
	public List<StateScriptableObjectStateDef>            States {
		get {
			if (_states == null) {
				// The array is copied into a list on the first read. A missing States element
				// gives an empty list, and later edits to the list do not change StatesArray.
				_states = StatesArray == null?new List<StateScriptableObjectStateDef>():new List<StateScriptableObjectStateDef>(StatesArray);
			}
			return _states;
		}
		set { _states = value; }
	}
	
	[XmlIgnoreAttribute]
	public Dictionary<string, StateScriptableObjectStateDef> ByID = new Dictionary<string, StateScriptableObjectStateDef>();
	
	public void Initialize() {
		
		if (string.IsNullOrEmpty(Extends) == false) {
			
			// Only the definition-level name is trimmed. State IDs and state Extends values are
			// matched exactly as written.
			StateScriptableObjectDef def = GetDefOfSameType(Extends.Trim());
			
			if (def != null) {
				
				 foreach (StateScriptableObjectStateDef state in def.States) {
				      if (state == null)
				      {
				      }
				      else
				      {
				          // Inherited states go in first so that an own state with the same ID
				          // overwrites them below. The entries are the parent's own state objects,
				          // so later changes made through ByID reach the parent as well.
				          ByID[state.ID] = state;
				      }
				  }
			}
		}
		
		 foreach (StateScriptableObjectStateDef state in States) {
		      if (state == null)
		      {
		      }
		      else
		      {
		          ByID[state.ID] = state;
		      }
		  }
		
		// This runs only after ByID is full, because a base may be a later state in the list or an
		// inherited one. For example, if B extends A, A has [a1] and B has [b1], B ends with [b1,
		// a1].
		foreach (StateScriptableObjectStateDef state in States) {
			InheritState(state);
		}
		
	}
	
    /// <summary>
    /// Recursion resolves the base first, so chains copy in full; Extended stops work being
    /// repeated. A cycle ends because the flag is set before recursing.
    /// </summary>
    private void InheritState(StateScriptableObjectStateDef state)
    {
        if (state.Extended == true)
        {
            return;
        }
        state.Extended = true;

        if (string.IsNullOrEmpty(state.Extends) == false)
        {
            StateScriptableObjectStateDef baseState = null;
            ByID.TryGetValue(state.Extends, out baseState);

            if (baseState != null && baseState != state)
            {
                InheritState(baseState);

                // A deriving state without a Script of its own receives nothing. The base's
                // conditions are appended after its own.
                if (state.Script != null)
                {
                    state.Script.CopyFrom(baseState.Script);
                }
            }
        }
        state.Extended = true;
    }
	
	/// <summary>
	/// The base implementation finds nothing, so a definition-level Extends takes effect only when
	/// an override returns a definition.
	/// </summary>
	protected virtual StateScriptableObjectDef GetDefOfSameType(string defName) {
		return null;	
	}
}
	
	[XmlTypeAttribute("State")]
public class StateScriptableObjectStateDef:ScriptableDef {
	[XmlAttributeAttribute("ID")]
	public string                           			ID;
	
	[XmlAttributeAttribute("Template")]
	public string                           			Template;
	
	[XmlAttributeAttribute("Extends")]
	public string                           			Extends;
	public bool 										Extended;

}
