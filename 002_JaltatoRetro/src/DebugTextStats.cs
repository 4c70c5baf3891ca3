/*
 * Draws the stats object's text in white 9-point type in a column at the screen's top-left, since
 * pos2D stays zero.
 */
using UnityEngine;

using JaltatoRetro;

public class DebugTextStats : MonoBehaviour {
	
	protected Vector3 pos2D = Vector3.zero;
	
	public GUIStyle style = new GUIStyle();
	
	// Use this for initialization
	void Start () {
		style.fontSize = 9;
		style.normal.textColor = Color.white;
	}
	
	
	void OnGUI () {
		GUI.TextArea(new Rect(pos2D.x, pos2D.y, 160, Screen.height), ""+JaltatoRetroStats.Self, style);
	}
}
