/*
 * Plays the startup logo, then moves to the main scene. Start loads the saved options and applies
 * the resolution, hides and locks the cursor, and waits 1.5 s before InitMe builds the logo. The
 * logo then fades in and out, after which skip shows a random loading screen and loads "Main"
 * asynchronously. Escape or a left click calls skip early. The skipping flag makes skip run at
 * most once and stops the remaining logo fades from changing its colour.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour {
	public Texture2D logo;
	private EvilGuiImage logoImage;

	private bool skipping;

	// Use this for initialization
	void Start () {						
		OptionsManager.loadOptions(true);
		Screen.showCursor = false;
		Screen.lockCursor = true;

		Easing.easeFloat(0, 1, 1.5f, EasingType.Linear).setOnEasingComplete(delegate(){
			InitMe();
		});
	}

	public void InitMe(){
		int swidth, sheight;
		swidth = Screen.width;
		sheight = Screen.height;
		
		int logoHeight = logo.height;
		int logoWidth = logo.width;
		
		float fadeInTime = 1f;
		float fadeOutTime = 0.8f;
		float stayTime = 1.2f;
		float beginTime = 0.8f;
		
		// The logo is scaled to half the screen height, with its width following the texture's
		// aspect ratio. For example, on a 1080-pixel-tall screen a 512x256 logo gives maxLogoH 540
		// and maxLogoW 1080.
		float ratio = (float)logoWidth / (float)logoHeight;
		
		int maxLogoH = Mathf.RoundToInt(sheight * 0.5f);
		int maxLogoW = Mathf.RoundToInt(maxLogoH * ratio);
		
		logoImage = EvilGuiImage.create("Intro.Logo", logo, 0, 0, maxLogoW, maxLogoH, null, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
		logoImage.setColor(new Color(1, 1, 1, 0));
		
		// Timeline: wait 0.8 s, fade in over 1 s, wait 1.2 s, fade out over 0.8 s, then skip.
		Easing.easeFloat(0, 1, fadeInTime, EasingType.OutCubic).
			setOnEasingProgressFloat(delegate(Easing es, float val) {
				if(skipping == false)
					logoImage.setColor(new Color(1, 1, 1, val));
		}).
			setDelay(beginTime).
			setOnEasingComplete(delegate(){
			Easing.easeFloat(1, 0, fadeOutTime, EasingType.OutCubic).
				setOnEasingProgressFloat(delegate(Easing es, float val) {
					if(skipping == false)
						logoImage.setColor(new Color(1, 1, 1, val));
			}).
				setDelay(stayTime).
				setOnEasingComplete(delegate(){
					skip();
			});
		});		
	}

	private void skip(){
		// logoImage is still null during the first 1.5 s before InitMe runs, so a click or Escape
		// in that time is ignored.
		if(skipping || logoImage == null) return;
		skipping = true;
		logoImage.setAlpha(0);
		
		// Random.Range with int arguments excludes the upper bound, so this picks loadscreen_1
		// through loadscreen_5.
		Texture2D txt = Resources.Load("Textures/LoadScreens/loadscreen_" + Random.Range(1,6).ToString(), typeof(Texture2D)) as Texture2D;
		Vector2 size = BelnoTec.fitScreen(txt.width , txt.height, 1.0f);
		
		EvilGuiImage img = EvilGuiImage.create("LOADING.image", txt, 
		                                       0, 0, 
		                                       Mathf.RoundToInt(size.x), Mathf.RoundToInt(size.y), 
		                                       null, 
		                                       EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
		
		// During the 0.2 s fade-in of the loading image, the logo is forced fully transparent each
		// step. The scene load starts only when that fade completes.
		Easing.easeFloat(0, 1, 0.2f, EasingType.OutCubic).
			setOnEasingProgressFloat(delegate(Easing es, float val) {
				logoImage.setColor(new Color32(0,0,0,0));
				img.setColor(new Color(1, 1, 1, val));
		}).setOnEasingComplete(delegate() {			
				StartCoroutine(LoadLevelWithProgress("Main"));				
		});
	}
	
	/// <summary>
	/// Only waits for the load to finish; no progress value is shown.
	/// </summary>
	IEnumerator LoadLevelWithProgress(string levelToLoad){
		AsyncOperation async = Application.LoadLevelAsync(levelToLoad);

		while (!async.isDone) {
			yield return null;
		}
	}

	
	// Update is called once per frame
	void Update () {	
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButtonDown(0)){
			skip ();
		}
	}
}
