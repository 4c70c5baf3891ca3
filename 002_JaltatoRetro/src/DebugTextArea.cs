/*
 * Shows the player ship's text dump in a 300×1000 GUI box, and skips it whenever building the text
 * throws.
 */
using UnityEngine;


using JaltatoRetro;


public class DebugTextArea : MonoBehaviour {
	Rect rect = new Rect(0,0,300,1000);
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	void OnGUI () {
		try{	
		GUI.TextArea(rect, JaltatoRetroGame.current.logic.player.ship.ToString());
		}
		catch(System.Exception){}
	}
}
