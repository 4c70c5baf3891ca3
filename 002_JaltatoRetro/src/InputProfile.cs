/*
 * Holds bindings keyed by ID and reads live Unity input through them, with unknown IDs reading as
 * 0 or false. getBindingsID returns IDs in the order they were first registered, while
 * foreachBinding follows dictionary order, which is not guaranteed.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputProfile
{ 
	
	
	Dictionary<string, InputEntry> keyBindings;
	
	//IDs of the key,axis bindings in registration order
	List<string> IDS;
	
	public InputProfile()
	{
		keyBindings = new Dictionary<string, InputEntry>();
		IDS = new List<string>();	
	}
	
	public void registerBinding(InputEntry entry){
		
		// Registering an existing ID again replaces the entry but keeps its original place in the
		// order.
		if(!keyBindings.ContainsKey(entry.ID)){
			IDS.Add(entry.ID);
		}
		
		keyBindings[entry.ID] = entry;
	}
	
	public void foreachBinding(keyEnumerationDelegate del){
		foreach (KeyValuePair<string, InputEntry> item in keyBindings){
			del(item.Key, item.Value);
		}
	}
	
	public InputEntry getBindingByID(string id){
		if(keyBindings.ContainsKey(id)){
			return keyBindings[id];
		}
		
		return null;
	}

	public int getBindingsCount(){
		return keyBindings.Count;
	}
	
	public string[] getBindingsID(){
		return IDS.ToArray();
	}
	
	/// <summary>
	/// Digital keys take priority over the analog axis, checked as key1, key2, alt1, alt2, so
	/// holding both key1 and key2 returns 1; only when none is held is the axis read, negated if
	/// invertAxis is set.
	/// </summary>
	public float getAxis(string id){
		if(!keyBindings.ContainsKey(id)){
			return 0;
		}
		
		if(Input.GetKey(keyBindings[id].key1)){
			return 1;
		}
		
		if(Input.GetKey(keyBindings[id].key2)){
			return -1;
		}
		
		if(Input.GetKey(keyBindings[id].alt1Key)){
			return 1;
		}
		
		if(Input.GetKey(keyBindings[id].alt2Key)){
			return -1;
		}      
		
		return Input.GetAxis(keyBindings[id].axisMapping)
			 * (keyBindings[id].invertAxis ? -1 : 1);
	}
	
	/// <summary>
	/// Analog only: bound keys are ignored.
	/// </summary>
	public float getProgressive(string id){
		if(!keyBindings.ContainsKey(id)){
			return 0;
		}
		
		return Input.GetAxis(keyBindings[id].axisMapping)
			 * (keyBindings[id].invertAxis ? -1 : 1);
	}
	
	public bool getButton(string id){
		if(!keyBindings.ContainsKey(id)){
			return false;
		}
		
		// Only key1 and key2 count here; the alt keys are not read.
		return Input.GetKey(keyBindings[id].key1) || Input.GetKey(keyBindings[id].key2);
	}
	
	public bool getButtonDown(string id){
		if(!keyBindings.ContainsKey(id)){
			return false;
		}
		
		if(Input.GetKeyDown(keyBindings[id].key1) || Input.GetKeyDown(keyBindings[id].key2)){
			return true;
		}
		
		return false;
	}
	
	public bool getButtonUp(string id){
		if(!keyBindings.ContainsKey(id)){
			return false;
		}
		
		Debug.Log(keyBindings[id].key1.ToString());
		Debug.Log(keyBindings[id].key2.ToString());
		
		return Input.GetKeyUp(keyBindings[id].key1) || Input.GetKeyUp(keyBindings[id].key2);
	}
}
