/*
 * Shows a floating GUI label near a ship's position that fades in while growing, stays up for a
 * given time, then fades out and is destroyed. Create builds the label, attaches this script and
 * an anchor object at the ship, and chains the easings. Update keeps the label tracking the anchor
 * on screen while drifting it upward. Two static counters keep label names distinct and stack
 * labels that are on screen at the same time.
 */
using UnityEngine;
using System;


public class PowerUpMessageScript : MonoBehaviour {
	
	/// <summary>
	/// Never decremented, so each label gets a unique name.
	/// </summary>
	protected static int instanceCount=0;
	/// <summary>
	/// Number of labels still showing; it decides the vertical stacking offset.
	/// </summary>
	protected static int activeInstanceCount=0;
    public GameObject realTarget;
    public EvilGuiLabel label;
	
	protected float _time;
	
    public PowerUpMessageScript() {
	}
	
	
	public static PowerUpMessageScript Create(String message,float size_,float time_,JaltatoRetro.GenericViewShip ship){
		// Stacked 64 units apart: a third concurrent message starts at 128.
		EvilGuiLabel label=EvilGuiLabel.create("LGui.PowerUpMessage"+instanceCount ,message, 0, activeInstanceCount*64);
        label.setSkin("PowerUpMessage");
		PowerUpMessageScript script=label.gameObject.AddComponent<PowerUpMessageScript>();
		script.realTarget=new GameObject("PowerUpMessageTarget");
		script.realTarget.transform.position=ship.shipGameObject.transform.position;
		script.label=label;
		
		// Half-second fade-in that also grows the font from 0 to size_.
		Easing.easeFloat(0, 1, 0.5f, EasingType.InOutCubic).setOnEasingProgressFloat(
			delegate (Easing es,float val) {
                if(label != null) {
                    label.setColor(new Color(0.0258f,0.654f,0.913f,val));
                    label.setFontSize((int)(val*size_));
                }
			}
			);
        // After time_ seconds, a one-second fade-out runs, then the label is destroyed and the
        // active count drops.
        Easing.easeFloat(0, 1, time_, EasingType.Linear).setOnEasingComplete(
			delegate () {
				
				 Easing.easeFloat(0, 1, 1, EasingType.Linear).setOnEasingProgressFloat(
					delegate (Easing es,float val) {
                        if(label != null) {
                            label.setColor(new Color(0.0258f,0.654f,0.913f,1-val));
                        }
					}
					).setOnEasingComplete(
						delegate () {
                            if (label != null)
                            {
                                EvilGui.instance().destroyGuiComponent("LGui", label.name);
                            }
							activeInstanceCount--;
						}						
					);
					
			}
			);
			
		instanceCount++;
		activeInstanceCount++;
		return script;
	}
	
    public void Start() {
	}
	
    public void Update() {
		_time+=Time.deltaTime;
	    if(realTarget != null) {
	        Vector3 screenPos=Camera.main.WorldToScreenPoint(realTarget.transform.position);
	        // Converts the anchor's screen position to label coordinates relative to the screen
	        // centre, negated, adding a rise of 25 units per second.
	        label.x=-(int)(screenPos.x-Screen.width/2);
	        label.y=-(int)(screenPos.y-Screen.height/2+_time*25);
	    }
	}
	
    /// <summary>
    /// Removes the anchor object created in Create.
    /// </summary>
    public void OnDisable() {
        UnityEngine.Object.Destroy(realTarget);
	}
}
