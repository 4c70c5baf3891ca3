using UnityEngine;

/// <summary>
/// Shows "PUSH" while Q is held, which makes input delay visible on screen.
/// </summary>
public class DelayTester : MonoBehaviour {
	GUIText	text;
	// Use this for initialization
	void Start () {
		text=this.gameObject.GetComponent<GUIText>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Q)){
			text.text="PUSH";
		}else{
			text.text=string.Empty;
		}
	}
}
