/*
 * Keeps named script variables as objects and adds float-based arithmetic and comparisons on them.
 * Get writes the default under a missing name, so reads can add entries. The numeric helpers
 * resolve names through GetObjectFromString, which tries the dictionary, then the shared script
 * locator, and finally treats a name that parses as a number as that number.
 */
using System;
using System.Collections.Generic;

public class VariableManager {
	public Dictionary<string, System.Object> _variables = new Dictionary<string,System.Object>();
	
	public VariableManager () {
	}
	
	public System.Object Set(string name, System.Object val) {
		_variables[name] = val;	
		return val;
	}
	public System.Object Get(string name, System.Object _default) {
		if (_variables.ContainsKey(name)) {
			return _variables[name];	
		} else {
			// A missing name is stored with the default, even when that default is null, so
			// ContainsKey is true from then on.
			_variables[name] = _default;	
			return _default;
		}
	}
	
	public System.Object GetObjectFromString(string name) {
		float val = 0;
		
		System.Object obj = Get(name, null);
		if (obj == null) {
			obj = telvaTro.XMLScript.ScriptManager.Locator.GetObject(name);
		}
		
		// A numeric name always wins over any stored value. For example, a name of "3" yields 3f.
		if (float.TryParse(name, out val)) {
			obj = float.Parse(name);
		}
		return obj;
	}
	
	public System.Object Add(string name, System.Object val) {
		float currVal = 0;
		float valToAdd = 0;
		
		if (float.TryParse(""+val, out valToAdd)) {
			System.Object currValObj = GetObjectFromString(name);
			
			if (float.TryParse(""+currValObj, out currVal)) {
				currVal = currVal + valToAdd;
				
				// The sum is stored as a string. For example, a current value of "2" plus 3 stores
				// "5" and returns 5. A non-numeric val leaves the variable unchanged and returns
				// 0.
				Set(name, ""+currVal);
			} else {
				Trace.Log("CAN'T convert "+Get (name, null)+" ("+name+")");
			}
		}	
		return currVal;
	}
	
	public bool IsGreater(string name, System.Object val) {
		float currVal;
		float valToCompare;
		// Through Get's side effect, a missing name is stored as "0", so the lookup below reads 0
		// instead of going to the locator.
		string existingValue = ""+Get(name, "0");
		
			
		if (float.TryParse(""+val, out valToCompare)) {
		
			System.Object currValObj = GetObjectFromString(name);
			
			
			if (float.TryParse(""+currValObj, out currVal)) {
				// A non-numeric value on either side makes the result false.
				if (currVal > valToCompare) {
					return true;	
				}
			}
		}
		return false;
	}
	
	public bool IsEquals(string name, System.Object val) {
		float currVal;
		float valToCompare;
		string existingValue = ""+Get(name, "0");
		
			
		if (float.TryParse(""+val, out valToCompare)) {
		
			System.Object currValObj = GetObjectFromString(name);
			
			
			if (float.TryParse(""+currValObj, out currVal)) {
				// Both sides are compared as parsed floats, so "5" and 5 are equal.
				if (currVal == valToCompare) {
					return true;	
				}
			}
		}
		return false;
	}
}
