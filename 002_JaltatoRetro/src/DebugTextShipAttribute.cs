using UnityEngine;
using JaltatoRetro;

/// <summary>
/// Debug label that follows a ship on screen and prints its logic state.
/// </summary>
public class DebugTextShipAttribute : MonoBehaviour {
	
	protected Vector3 pos2D = Vector3.zero;
	
	public GenericViewShip ship;
	
	public GUIStyle style = new GUIStyle();
	
	// Use this for initialization
	void Start () {
		style.fontSize = 9;
		style.normal.textColor = Color.white;
	}
	
	// Update is called once per frame
	void Update () {
		pos2D = ship.pos2D;
	}
	
	void OnGUI () {
		// GUI y runs down from the top while screen-space y runs up, hence the flip.
		GUI.TextArea(new Rect(pos2D.x, Screen.height - pos2D.y, 160, 300), ""+ship.logic.DebugString(), style);
	}
}
