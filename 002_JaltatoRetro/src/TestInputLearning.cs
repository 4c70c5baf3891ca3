/*
 * At start, registers a "Fire" axis binding for joystick 1 axis 1 and keys A and B, adds a handler
 * that logs each learning pass and returns true, then saves the profile as "test".
 */
using UnityEngine;

public class TestInputLearning : MonoBehaviour
{
    private static BindingLearningPass eo;
	// Use this for initialization
	void Start ()
    {
        InputProfileManager ipm = new InputProfileManager();
        ipm.registerBinding(InputEntry.creatAxis("Fire", JoyAxis.Joy1Axis1, KeyCode.A, KeyCode.B, true));
        ipm.onLearningPass += (LearningPassDescriptor pass, InputEntry binding) =>
        {
            Debug.Log(pass.passDescriptorID + " " + pass.keyToUse);
            return true;
        };
        ipm.saveProfile("test");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
