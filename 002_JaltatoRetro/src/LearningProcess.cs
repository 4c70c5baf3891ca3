/*
 * Runs the interactive rebinding of one InputEntry. learn must be called first: it builds the pass
 * table and selects the passes for the entry's type and the chosen device. Update then drives the
 * current pass each frame, taking keyboard KeyUp events queued by OnGUI or polling controller
 * buttons and axes. Each captured key is checked against the manager's denied list, stored in the
 * entry, and followed by nextPass, with the manager notified as passes start, finish or abort.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One learning step: what to capture, which key slot it fills (1 for key1, 2 for key2, 0 for
/// none), and an ID the manager receives with each notice.
/// </summary>
public class LearningPassDescriptor{
		public LearningPass pass;
		public int keyToUse;
		public string passDescriptorID;
		public LearningPassDescriptor(LearningPass _pass, int _keyToUse, string _passDescriptorID){
			pass = _pass;
			keyToUse = _keyToUse;
			passDescriptorID = _passDescriptorID;
		}
	}


public class InputLearningFacility : MonoBehaviour{
	
	private InputProfileManager master;
	
	private LearningPassDescriptor learning;
	private LearningPassDescriptor oldLearning;
	
	private bool axisKeySwitched;
	private int currentPass;
	private List<Event> eventsQueue;
	private InputEntry bindingToLearn;
	private LearnDevice deviceToLearn;
	/// <summary>
	/// Indexed by the InputType and LearnDevice values, with each cell holding the ordered passes
	/// for that combination.
	/// </summary>
	private  LearningPassDescriptor[,][] learningProcess;
	private bool waitAxisReset;
	
	private string sfxLearnedOK = "Menu_Select";
	private string sfxLearnedKO = "tastosbagliato";
	
	private void initVars(){
		eventsQueue = new List<Event>();
		// Row 1 holds the axis descriptors, row 0 the button ones and row 2 the progressive ones;
		// only the keyboard axis cell has two passes, a positive key into key1 and then a negative
		// key into key2.
		learningProcess = new LearningPassDescriptor[3,2][];
		
		learningProcess[1,0] = new LearningPassDescriptor[]{new LearningPassDescriptor(LearningPass.learnKey, 1, "KEY_POSITIVE_AXIS"),
															new LearningPassDescriptor(LearningPass.learnKey, 2, "KEY_NEGATIVE_AXIS")};
		
		learningProcess[1,1] = new LearningPassDescriptor[]{new LearningPassDescriptor(LearningPass.learnAxis, 0, "CONTROLLER_AXIS")};
		
		learningProcess[0,0] = new LearningPassDescriptor[]{new LearningPassDescriptor(LearningPass.learnKey, 1, "KEY_BUTTON")};
		
		learningProcess[0,1] = new LearningPassDescriptor[]{new LearningPassDescriptor(LearningPass.learnControllerButton, 0, "CONTROLLER_BUTTON")};
		
		learningProcess[2,0] = new LearningPassDescriptor[]{new LearningPassDescriptor(LearningPass.learnKey, 1, "KEY_PROGRESSIVE")};
		learningProcess[2,1] = new LearningPassDescriptor[]{new LearningPassDescriptor(LearningPass.learnProgressive, 0, "CONTROLLER_PROGRESSIVE")};
	}
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			endProcess();
			return;
		}
		
		if(learning == null){
			return;
		}
		
		// A pass change is detected by its ID, so the manager is notified once per pass; axis-type
		// bindings then wait until every stick is near rest, so a stick still held from earlier is
		// not learned at once.
		if(oldLearning == null || learning.passDescriptorID != oldLearning.passDescriptorID){
			master.onLearningPassCallback(learning, bindingToLearn);	
			
			if(bindingToLearn.type == InputType.Axis || bindingToLearn.type == InputType.Progressive){
				waitAxisReset = true;
			}
			
			oldLearning = learning;
		}
		
		if(waitAxisReset){
			handleAxisReset();
		}
		
		if(learning != null && (learning.pass == LearningPass.learnAxis || learning.pass == LearningPass.learnProgressive)){
			if(!waitAxisReset){
				learnAxis();
				return;	
			}
		}
		
		if(learning != null && learning.pass == LearningPass.learnControllerButton){
			learnButton();
			return;
		}
		
		if(learning.pass == LearningPass.learnKey){
			learnKey();
		}
		
		
		
	}
	
	private void OnGUI(){
		if(learning != null && learning.pass == LearningPass.learnKey){
			// Event.current is reused by Unity, so each KeyUp is copied before queuing.
			Event	e = Event.current;
		

			if(e.type == EventType.KeyUp){
				eventsQueue.Add(new Event(e));
			}
		}
	}
	
	public void learn(InputProfileManager manager, InputEntry binding, LearnDevice device){
		Debug.Log("Learning started");
		
		initVars();
		
		axisKeySwitched = false;
		master = manager;
		currentPass = 0;
		deviceToLearn = device;
		bindingToLearn = binding;
		learning = learningProcess[(int)bindingToLearn.type, (int)deviceToLearn][currentPass];
	}

	/// <summary>
	/// Refuses a key already in the manager's denied list and plays the failure sound; an accepted
	/// key is added to that list so it cannot be bound twice.
	/// </summary>
	public bool handleDeniedKeys(KeyCode key){
		if(master.isDenied(key)){
			master.onLearningInvalidKeyCallback(key);
			JaltatoRetro.JaltatoRetroAudio.Self.PlaySound(sfxLearnedKO);
			return false;
		}
		
		master.addDeniedKey(key);
		return true;
	}
	
	public void keyLearned(KeyCode key){
		if(!handleDeniedKeys(key)){
			return;	
		}
		
		switch(learning.keyToUse){
			case 1:
				bindingToLearn.key1 = key;
				break;
			
			case 2:
				bindingToLearn.key2 = key;
				break;
		}
		
		JaltatoRetro.JaltatoRetroAudio.Self.PlaySound(sfxLearnedOK);
		nextPass();
	}
	
	public void buttonLearned(KeyCode key){
		if(!handleDeniedKeys(key)){
			return;	
		}
		
		// Controller buttons go into key2, leaving key1 to the keyboard key.
		bindingToLearn.key2 = key;
		master.addDeniedKey(key);
		JaltatoRetro.JaltatoRetroAudio.Self.PlaySound(sfxLearnedOK);
		nextPass();
	}
	
	
	public void controllerPositiveLearned(KeyCode key){
		if(!handleDeniedKeys(key)){
			return;	
		}
		
		JaltatoRetro.JaltatoRetroAudio.Self.PlaySound(sfxLearnedOK);
		bindingToLearn.alt1Key = key;
		// Only notifies the manager with a negative-axis ID so it can prompt for the second
		// button; the pass index stays the same, and the pass ends when controllerNegativeLearned
		// runs.
		LearningPassDescriptor oldPass = new LearningPassDescriptor(LearningPass.learnAxis, 0, "KEY_NEGATIVE_AXIS");
		master.onLearningPassCallback(oldPass, bindingToLearn);
	}
	
	public void controllerNegativeLearned(KeyCode key){
		if(!handleDeniedKeys(key)){
			return;	
		}
		
		JaltatoRetro.JaltatoRetroAudio.Self.PlaySound(sfxLearnedOK);
		bindingToLearn.alt2Key = key;
		nextPass();
	}

	public void axisLearned(string axisID, bool inverted){
		bindingToLearn.axisMapping = axisID;
		bindingToLearn.alt1Key = KeyCode.None;
		bindingToLearn.alt2Key = KeyCode.None;
		bindingToLearn.invertAxis = inverted;
		JaltatoRetro.JaltatoRetroAudio.Self.PlaySound(sfxLearnedOK);
		nextPass();
	}
	
	public void endProcess(){
		currentPass = 0;
		learning = null;
		oldLearning = null;
		Debug.Log("Learning Aborted");
		
		LearningPassDescriptor oldPass = new LearningPassDescriptor(LearningPass.learningAborted, 0, string.Empty);
		master.onLearningPassCallback(oldPass, bindingToLearn);	
	}
	
	public void nextPass(){
		currentPass++;
		
		// After the last pass, state resets and a learningEnded notice is sent; otherwise the next
		// descriptor is loaded, and Update announces it because its ID differs.
		if(currentPass == learningProcess[(int)bindingToLearn.type, (int)deviceToLearn].Length){
			currentPass = 0;
			learning = null;
			oldLearning = null;
			Debug.Log("Learning Ended");
			
			LearningPassDescriptor oldPass = new LearningPassDescriptor(LearningPass.learningEnded, 0, string.Empty);
			master.onLearningPassCallback(oldPass, bindingToLearn);	
		}else{
			Debug.Log("Next pass");
			learning = learningProcess[(int)bindingToLearn.type, (int)deviceToLearn][currentPass];
		}
	}
	
	public void learnButton(){
		KeyCode key = checkControllerButton();
		
		if(key != KeyCode.None){
			buttonLearned(key);
		}
	}
	
	public KeyCode checkControllerButton(){
		foreach(KeyCode key in master.controllerKeysToCheck){
			if(Input.GetKeyUp(key)){
				return key;
			}	
		}
		return KeyCode.None;
	}
	
	public void learnKey(){
		
		if(eventsQueue.Count > 0){
			// Only the newest queued release is used, and older ones are dropped.
			Event e = eventsQueue[eventsQueue.Count-1];
			eventsQueue.Clear();
			keyLearned(e.keyCode);
		}else{
			foreach(KeyCode key in master.extraKeysToCheck){
				if(Input.GetKeyUp(key)){
					keyLearned(key);
				}	
			}
		}
	}
	
	public void learnAxis(){
		KeyCode key = checkControllerButton();
		// The first controller button released fills alt1 (positive), and the second fills alt2
		// (negative) and ends the pass; without a button, any axis past 0.9 is taken instead, so
		// -0.95 learns that axis as inverted and clears both alt keys.
		if(key != KeyCode.None && !axisKeySwitched){
			
			axisKeySwitched = true;
			
			controllerPositiveLearned(key);
			
		} else if(key != KeyCode.None && axisKeySwitched){
			
			controllerNegativeLearned(key);
			
		} else {
			
			
			foreach(string ax in master.controllerAxisToCheck){
				float value = Input.GetAxis(ax);
				
				if(Mathf.Abs(value) > 0.9f){
					
					bool invert =  value < 0 ? true : false;
					axisLearned(ax, invert);
					return;
				}
			}
		}
	}
	
	public void handleAxisReset(){
		bool resetDone = true;
		foreach(string ax in master.controllerAxisToCheck){
			// The reset counts as done only when every checked axis is below 0.4 in magnitude.
			resetDone =  resetDone && (Mathf.Abs(Input.GetAxis(ax)) < 0.4);
		}
		
		if(resetDone){
			waitAxisReset = false;
		}
	}
}
