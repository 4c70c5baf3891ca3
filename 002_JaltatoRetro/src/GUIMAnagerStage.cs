/*
 * GUIManager subclass that adds nothing beyond an empty constructor.
 */
using UnityEngine;

public class GUIManagerStage : GUIManager {

	public GUIManagerStage () {
	}


}
