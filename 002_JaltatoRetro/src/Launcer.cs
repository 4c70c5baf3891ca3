/*
 * Builds the launcher screen in a 640x480 window: a logo, a skinned panel holding a text label,
 * and a play button. A coroutine downloads a text manifest and puts its contents in the label.
 * Releasing the button loads the "EvilIntro" scene.
 */
using UnityEngine;
using System.Collections;

public class Launcer : MonoBehaviour {

	public Texture2D logo;
	private EvilGuiLabel label;

	// Use this for initialization
	void Start () {
		Screen.SetResolution(640, 480, false);

		EvilGuiImage img = EvilGuiImage.create("Init.Logo", logo, 
		                       0, 16, 
		                       512, 128, 
		                       null, 
		                       EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		
		
		EvilGuiPanel panel = EvilGuiPanel.create("Init.panel", 
		                                         0, 144, 
		                                         640, 252);
		
		panel.setSkin("PanelSimple");
		
		label = EvilGuiLabel.create("Init.label", string.Empty, 32, 32, panel);
		label.setSkin("geo16");
			
		EvilGuiButton startBtn = EvilGuiButton.create("Init.StartButton", "Play Jaltato Arcade", 
		                                              0, -16, 
		                                              640, 128, 
		                                              null, 
		                                              EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Middle);
		
		startBtn.setSkin("ButtonSimpleMiddle");				
		// Bound to onMouseUp, so the scene loads when the mouse button is released over the
		// button.
		startBtn.registerDelegate("onMouseUp", new EvilGuiComponent.EvilGuiEvent(startClicked));

		StartCoroutine(loadText());
	}

	IEnumerator loadText(){
		WWW www = new WWW("http://www.game-news.example/GamesData/JaltatoArcade/manifest.txt");
		yield return www;
		label.setText(www.text);
	}

	// Update is called once per frame
	void Update () {
	
	}

	void startClicked(Vector3 coords, EvilGuiComponent cmp){
		Application.LoadLevel("EvilIntro");
	}
}
