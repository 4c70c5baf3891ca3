/*
 * Describes one binding: a keyboard key pair, controller keys in the alt slots, and an analog axis
 * name, with factory methods for axis and button entries.
 */
using UnityEngine;

public class InputEntry{
	
	public string ID;
	
	public InputType type;
	
	
	public KeyCode key1;
	public KeyCode key2;
	
	public KeyCode alt1Key;
	public KeyCode alt2Key;
	
	public string axisMapping;
	
	public bool invertAxis;
	
	
	
	public static InputEntry creatAxis(string ID, JoyAxis axis, KeyCode defaultPositiveKey, KeyCode defaultNegativeKey, bool invert){
		
		// key1 is the positive direction and key2 the negative; the axis name is looked up using
		// the JoyAxis value as an index.
		return new InputEntry(){
			type = InputType.Axis,
			ID =  ID,
			axisMapping = InputProfileManager.Self.controllerAxisToCheck[(int)axis],
			key1 = defaultPositiveKey,
			key2 = defaultNegativeKey,
			invertAxis = invert
		};
	}
	
	 public static InputEntry createButton(string ID, KeyCode defaultKey1, KeyCode defaultKey2){
		
		return new InputEntry(){
			ID =  ID,
			key1 = defaultKey1,
			key2 = defaultKey2
		};

	}
	
}
