/*
 * Keeps one shared input profile, passes axis and button queries on to it, and runs the learning
 * of new bindings. learnBinding creates a temporary "InputLearning" GameObject with an
 * InputLearningFacility, which reports back through onLearningPassCallback and
 * onLearningInvalidKeyCallback. Those callbacks destroy the temporary object when learning ends or
 * aborts, register a finished binding, and then re-raise the events for listeners. Profiles
 * persist in PlayerPrefs as a marker key "Controls_<name>" plus one XML-serialized entry per
 * binding under "Controls_<name>_<id>". Loading only fills bindings the current profile already
 * has.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

public class InputProfileManager {	
	public event BindingLearningPass onLearningPass;	
	public event BindingInvalidKey onLearningInvalidKey;	

	public InputProfile currentProfile;
	
	protected static InputProfileManager _self;

	private GameObject learningGameObject;	

	public KeyCode[] controllerKeysToCheck;
	public KeyCode[] extraKeysToCheck;
	public string[] controllerAxisToCheck;

	/// <summary>
	/// Used as a set: isDenied checks only whether the key is present, so the stored bool is never
	/// read and adding the same key twice changes nothing.
	/// </summary>
	public Dictionary<KeyCode, bool> deniedKeys;		
	
	/// <summary>
	/// Created on first access, with an empty profile and an empty denied set.
	/// </summary>
	public static InputProfileManager Self{
		get {
			if(_self == null){
				_self = new InputProfileManager();
			}
			return _self;
		}
	}
	
	
	/// <summary>
	/// Fills the key, button and axis arrays, creates an empty profile and denied set, and logs
	/// each connected joystick name.
	/// </summary>
	public InputProfileManager () {

		extraKeysToCheck = new KeyCode[]{ 
				// Keyboard modifier and system keys
				KeyCode.Numlock,KeyCode.CapsLock,KeyCode.ScrollLock,KeyCode.RightShift,KeyCode.LeftShift,
				KeyCode.RightControl,KeyCode.LeftControl,KeyCode.RightAlt,KeyCode.LeftAlt,KeyCode.LeftCommand,
				KeyCode.RightCommand,KeyCode.LeftWindows,KeyCode.RightWindows,KeyCode.Help,KeyCode.Print,
				KeyCode.AltGr,KeyCode.SysReq,KeyCode.Break,KeyCode.Menu,

				// Mouse buttons
				KeyCode.Mouse0,KeyCode.Mouse1,KeyCode.Mouse2,KeyCode.Mouse3,
				KeyCode.Mouse4,KeyCode.Mouse5,KeyCode.Mouse6
		};		   
		
		controllerAxisToCheck = new string[]{
				"Joy1 Axis1","Joy1 Axis2","Joy1 Axis3","Joy1 Axis4","Joy1 Axis5","Joy1 Axis6","Joy1 Axis7","Joy1 Axis8","Joy1 Axis9","Joy1 Axis10"
		};
				
		controllerKeysToCheck = new KeyCode[]{
				// Controller 1
				KeyCode.Joystick1Button0,KeyCode.Joystick1Button1,KeyCode.Joystick1Button2,KeyCode.Joystick1Button3,KeyCode.Joystick1Button4,
				KeyCode.Joystick1Button5,KeyCode.Joystick1Button6,KeyCode.Joystick1Button7,KeyCode.Joystick1Button8,KeyCode.Joystick1Button9,
				KeyCode.Joystick1Button10,KeyCode.Joystick1Button11,KeyCode.Joystick1Button12,KeyCode.Joystick1Button13,KeyCode.Joystick1Button14,
				KeyCode.Joystick1Button15,KeyCode.Joystick1Button16,KeyCode.Joystick1Button17,KeyCode.Joystick1Button18,KeyCode.Joystick1Button19,

				// Controller 2
				KeyCode.Joystick2Button0,KeyCode.Joystick2Button1,KeyCode.Joystick2Button2,KeyCode.Joystick2Button3,KeyCode.Joystick2Button4,
				KeyCode.Joystick2Button5,KeyCode.Joystick2Button6,KeyCode.Joystick2Button7,KeyCode.Joystick2Button8,KeyCode.Joystick2Button9,
				KeyCode.Joystick2Button10,KeyCode.Joystick2Button11,KeyCode.Joystick2Button12,KeyCode.Joystick2Button13,KeyCode.Joystick2Button14,
				KeyCode.Joystick2Button15,KeyCode.Joystick2Button16,KeyCode.Joystick2Button17,KeyCode.Joystick2Button18,KeyCode.Joystick2Button19,

				// Controller 3
				KeyCode.Joystick3Button0,KeyCode.Joystick3Button1,KeyCode.Joystick3Button2,KeyCode.Joystick3Button3,KeyCode.Joystick3Button4,
				KeyCode.Joystick3Button5,KeyCode.Joystick3Button6,KeyCode.Joystick3Button7,KeyCode.Joystick3Button8,KeyCode.Joystick3Button9,
				KeyCode.Joystick3Button10,KeyCode.Joystick3Button11,KeyCode.Joystick3Button12,KeyCode.Joystick3Button13,KeyCode.Joystick3Button14,
				KeyCode.Joystick3Button15,KeyCode.Joystick3Button16,KeyCode.Joystick3Button17,KeyCode.Joystick3Button18,KeyCode.Joystick3Button19,

				
				// Controller 4
				KeyCode.Joystick4Button0,KeyCode.Joystick4Button1,KeyCode.Joystick4Button2,KeyCode.Joystick4Button3,KeyCode.Joystick4Button4,
				KeyCode.Joystick4Button5,KeyCode.Joystick4Button6,KeyCode.Joystick4Button7,KeyCode.Joystick4Button8,KeyCode.Joystick4Button9,
				KeyCode.Joystick4Button10,KeyCode.Joystick4Button11,KeyCode.Joystick4Button12,KeyCode.Joystick4Button13,KeyCode.Joystick4Button14,
				KeyCode.Joystick4Button15,KeyCode.Joystick4Button16,KeyCode.Joystick4Button17,KeyCode.Joystick4Button18,KeyCode.Joystick4Button19,

				// Controller / joystick buttons
				KeyCode.JoystickButton0,KeyCode.JoystickButton1,KeyCode.JoystickButton2,KeyCode.JoystickButton3,KeyCode.JoystickButton4,
				KeyCode.JoystickButton5,KeyCode.JoystickButton6,KeyCode.JoystickButton7,KeyCode.JoystickButton8,KeyCode.JoystickButton9,
				KeyCode.JoystickButton10,KeyCode.JoystickButton11,KeyCode.JoystickButton12,KeyCode.JoystickButton13,KeyCode.JoystickButton14,
				KeyCode.JoystickButton15,KeyCode.JoystickButton16,KeyCode.JoystickButton17,KeyCode.JoystickButton18,KeyCode.JoystickButton19
		};

		
		currentProfile = new InputProfile();
		deniedKeys = new Dictionary<KeyCode, bool>();

		foreach(string a in Input.GetJoystickNames()){
			Debug.Log(a);
		}	
	}

	public void addDeniedKey(KeyCode key){
		deniedKeys[key] = true;
	}

	public bool isDenied(KeyCode key){
		return deniedKeys.ContainsKey(key);
	}

	/// <summary>
	/// Replaces the dictionary instead of clearing it, so code still holding the old dictionary
	/// through the public field keeps the old contents.
	/// </summary>
	public void resetDeniedKeys(){
		deniedKeys = new Dictionary<KeyCode, bool>();
	}
	
	public float getAxis(string id){
		return currentProfile.getAxis(id);
	}
		
	public float getProgressive(string id){
		return currentProfile.getProgressive(id);
	}
	
	public bool getButton(string id){
		return currentProfile.getButton(id);
	}
	
	public bool getButtonDown(string id){
		return currentProfile.getButtonDown(id);
	}
	
	public bool getButtonUp(string id){
		return currentProfile.getButtonUp(id);
	}
	
	public void registerBinding(InputEntry entry){
		currentProfile.registerBinding(entry);
	}
	
	public int numbersOfPluggedControllers(){
		return Input.GetJoystickNames().Length;
	}

	/// <summary>
	/// The index is used directly on Input.GetJoystickNames(), so a value outside 0 to
	/// numbersOfPluggedControllers()-1 throws. A blank or whitespace-only name is reported as
	/// "Unknown".
	/// </summary>
	public string getControllerName(int controller){
		string controllerName = Input.GetJoystickNames()[controller];
		if(controllerName.Trim() == string.Empty){
			controllerName = "Unknown";
		}
		return controllerName;
	}

	public void onLearningInvalidKeyCallback(KeyCode key){
		if(onLearningInvalidKey != null){
			onLearningInvalidKey(key);
		}
	}

	/// <summary>
	/// Both the aborted and the ended pass destroy the learning object, but only the ended pass
	/// stores the binding. Registration happens before listeners are notified, so onLearningPass
	/// handlers already see the updated profile. Every pass, including intermediate ones, is
	/// forwarded.
	/// </summary>
	public void onLearningPassCallback(LearningPassDescriptor pass, InputEntry binding){

		if(pass.pass == LearningPass.learningAborted){
			GameObject.DestroyImmediate(learningGameObject);
		}

		if(pass.pass == LearningPass.learningEnded){
			Debug.Log("Ended: " + pass.passDescriptorID);
			GameObject.DestroyImmediate(learningGameObject);
			currentProfile.registerBinding(binding);
		}

		if(onLearningPass != null){
			onLearningPass(pass, binding);
		}
	}
	
	/// <summary>
	/// The learning object is kept in a field so that onLearningPassCallback can destroy it when
	/// this session ends or aborts.
	/// </summary>
	public void learnBinding(string id, LearnDevice device){
				
		learningGameObject = new GameObject("InputLearning");
		InputLearningFacility learning = learningGameObject.AddComponent<InputLearningFacility>();

		InputEntry toLearn = currentProfile.getBindingByID(id);

		learning.learn(this, toLearn, device);

	}

	/// <summary>
	/// The marker key is what loadProfile checks first. The serializer is built from each entry's
	/// runtime type, so a subclass of InputEntry is written with its own fields. For example,
	/// profile "Default" and binding id "Jump" are stored under "Controls_Default_Jump".
	/// </summary>
	public void saveProfile(string profileName){		
		if(currentProfile == null) return;		
		PlayerPrefs.SetString("Controls_" + profileName, "yes");

		currentProfile.foreachBinding(delegate(string id, InputEntry entry){
			string key = "Controls_" + profileName + "_" + id;			
			XmlSerializer xs = new XmlSerializer (entry.GetType());
			StringWriter sw = new StringWriter();			
			xs.Serialize (sw, entry);			
			PlayerPrefs.SetString(key, sw.ToString());
		});	
	}

	/// <summary>
	/// Returns without change when the marker key is missing.
	/// </summary>
	public void loadProfile(string profileName){		
		if(currentProfile == null) return;

		try {

			if(!PlayerPrefs.HasKey("Controls_" + profileName)){
				return;
			}

			// Entries are collected first and registered only after foreachBinding finishes, so
			// the profile's bindings are not changed while they are being iterated. This also
			// means a deserialization error on any entry is caught before anything is registered,
			// leaving the profile as it was.
			List<InputEntry> cntList = new List<InputEntry>();

			currentProfile.foreachBinding(delegate(string id, InputEntry entry){
				string key = "Controls_" + profileName + "_" + id;
				if(!PlayerPrefs.HasKey(key)){
					return;
				}
				string xmlContent = PlayerPrefs.GetString(key);
				
				StringReader sr = new StringReader(xmlContent);
				XmlSerializer xs = new XmlSerializer (entry.GetType());
				
				// A binding added after the save has no stored XML; it is skipped above and keeps
				// its current setting.
				InputEntry entryReturned = (InputEntry)(xs.Deserialize(sr));
				cntList.Add(entryReturned);
			});

			foreach(InputEntry e in cntList){
				currentProfile.registerBinding(e);
			}

		}catch(Exception){
			Debug.Log("Unable to load control config");
		}
	}
}
