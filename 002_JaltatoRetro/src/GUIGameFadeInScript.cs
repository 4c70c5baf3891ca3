/*
 * Shows a loading overlay: a black full-screen panel, a loading label and, unless IsLose is set, a
 * help screen with the difficulty and current key bindings. Get lazily adds one instance to the
 * main camera, and Start builds the widgets and fades them in. Update pauses the game from its
 * fourth frame and waits 20 frames. It then waits for OK, a click or IsLose, calls OnEnd once and
 * fades everything out. At zero alpha it resumes the game, destroys the "fadeIn" widgets and
 * clears the shared instance.
 */
using UnityEngine;

public class GUIGameFadeInScript : MonoBehaviour 
{
	/// <summary>
	/// Static and not reset here: when true, the help screen is skipped and dismissal starts as
	/// soon as the 20-frame wait ends.
	/// </summary>
	public static bool IsLose;
	protected  EvilGuiPanel blackScreen;
	protected  string guiName;
	protected  EvilGuiLabel textLabel;
	protected  float   _time;
	protected  EvilGuiPanel difficultyPanel;	
	protected  EvilGuiLabel difficultyTitle;
	protected  EvilGuiLabel difficultyText;
	protected  EvilGuiLabel lbLives;
	protected  EvilGuiLabel lbBombs;
	protected  EvilGuiLabel lbPower;
	protected  EvilGuiLabel lbHealth;
	protected  EvilGuiPanel controlsPanel;
	protected  EvilGuiLabel controlsText;
	protected  EvilGuiImage bgimage;	
	/// <summary>
	/// Instance returned by Get; cleared when the fade-out ends so a later Get adds a new
	/// component.
	/// </summary>
	protected  static GUIGameFadeInScript _current;
	private static int InstanceCounter = 0;

	public delegate void FadeInEvent();
	/// <summary>
	/// Raised once, on the first frame a skip is detected, before the fade-out begins.
	/// </summary>
	public GUIGameFadeInScript.FadeInEvent OnEnd;

	/// <summary>
	/// Its alpha doubles as fade-out progress, copied to the panel, label and help widgets.
	/// </summary>
	protected Color blackScreenColor = new Color(0f, 0f, 0f, 1.0f);
	
	public static GUIGameFadeInScript Get()
	{
		// Requires Camera.main; later calls return the same instance until it finishes.
		if(_current == null) _current =  Camera.main.gameObject.AddComponent<GUIGameFadeInScript>();
		
		return _current;
	}
	
	/// <summary>
	/// Set by the one-time setup run on the 20th Update.
	/// </summary>
	protected bool ready;
	protected bool go;
	protected int nFrames;
	
	public void Start() 
	{
				
		guiName = "blackScreen" + InstanceCounter;
		
		// Spans x from -4 to width+4 and y from -20 to the screen height, overlapping the edges;
		// zorder 1000 against 1001 and 1002 below.
		blackScreen = EvilGuiPanel.create("fadeIn." + guiName,  -4, -20, Screen.width + 8, Screen.height + 20 );
		blackScreen.setSkin("IntroFadeIn");
		blackScreen.setColor(blackScreenColor);
		blackScreen.zorder  = 1000;		
		blackScreen.Update();
		
		textLabel = EvilGuiLabel.create("fadeIn.label", JaltatoRetro.Localization.Self.Get("Loading"), 32, 16, null, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Right);
		textLabel.setSkin ("LoadingText");	
		textLabel.zorder = 1002;
			
		Easing.easeFloat(0.5f,1f,0.8f,EasingType.Linear).setOnEasingProgressFloat(
			(Easing es, float val) => {
				if (textLabel != null)
					textLabel.setColor(new Color(1f,1f,1f,val));
			});
	
		int width = 900;
		int height = 700;
		
		if (Screen.width<1024)
		{
			width = Screen.width-64;
			height = 700;
		}
		
		// The help screen and its fade-in are built only when IsLose is false; Update checks
		// IsLose again before touching these widgets.
		if (!IsLose)	
		{
			Texture2D textBGscreen = JaltatoRetro.ResourcesManager.Self.LoadGUITexture("LoadingBG");	

			EvilGuiImage fadeBG1 = EvilGuiImage.create("fadeIn.bgImage1",(Texture)textBGscreen,0,0, Screen.width ,Screen.height ,null,EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Middle);
			fadeBG1.zorder = 1001;

			Texture2D textBG = JaltatoRetro.ResourcesManager.Self.LoadGUITexture("howtoplay_splash");

			// Sized to its texture; the labels below take it as parent, so their fixed pixel
			// offsets are relative to the splash.
			bgimage = EvilGuiImage.create("fadeIn.bgImage",(Texture)textBG,0,0,textBG.width,textBG.height,fadeBG1,EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Middle);
			
			
			// The description key is the difficulty name plus "_Description", e.g. a difficulty
			// named Hard reads key Hard_Description.
			difficultyTitle = EvilGuiLabel.create("fadeIn.difficultyTitle",
				JaltatoRetro.Localization.Self.Get("DifficultyTitle")+JaltatoRetro.JaltatoRetroOptions.currentDifficulty.Name, 42,	409, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			difficultyTitle.setSkin("DifficultyTextTitle");
			
			difficultyText = EvilGuiLabel.create("fadeIn.difficultyText",
				JaltatoRetro.Localization.Self.Get(JaltatoRetro.JaltatoRetroOptions.currentDifficulty.Name+"_Description"), 42, 450, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			difficultyText.setSkin("DifficultyText");
			
			lbLives = EvilGuiLabel.create("fadeIn.lbLives",JaltatoRetro.Localization.Self.Get("lbLives"), 653,	425, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbLives.setSkin("DifficultyTextTitle");		
			
			lbBombs = EvilGuiLabel.create("fadeIn.lbBombs",JaltatoRetro.Localization.Self.Get("lbBombs"), 768,	425, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbBombs.setSkin("DifficultyTextTitle");		
		
			lbPower = EvilGuiLabel.create("fadeIn.lbPower",JaltatoRetro.Localization.Self.Get("lbPower"), 820,	556, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbPower.setSkin("DifficultyTextTitle");		
			
			lbHealth = EvilGuiLabel.create("fadeIn.lbHealth",JaltatoRetro.Localization.Self.Get("lbHealth"), 690,	556, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbHealth.setSkin("DifficultyTextTitle");		
			
			EvilGuiLabel lbInfo1 = EvilGuiLabel.create("fadeIn.lbInfo1",JaltatoRetro.Localization.Self.Get("lbInfo1"), 568,	596, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbInfo1.setSkin("DifficultyText");		

			EvilGuiLabel lbInfo2 = EvilGuiLabel.create("fadeIn.lbInfo2",JaltatoRetro.Localization.Self.Get("lbInfo2"), 690,	250, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbInfo2.setSkin("DifficultyText");		
			
			EvilGuiLabel lbMovement = EvilGuiLabel.create("fadeIn.lbMovement",JaltatoRetro.Localization.Self.Get("lbMovement"), 52,	250, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbMovement.setSkin("DifficultyText");
			
			// Both bindings of Vertical, then both of Horizontal, are each passed as a key name
			// through Localization and joined with spaces.
			string movKeys = JaltatoRetro.Localization.Self.Get(InputProfileManager.Self.currentProfile.getBindingByID("Vertical").key1.ToString())
				+" "+JaltatoRetro.Localization.Self.Get(InputProfileManager.Self.currentProfile.getBindingByID("Vertical").key2.ToString())
				+" "+JaltatoRetro.Localization.Self.Get(InputProfileManager.Self.currentProfile.getBindingByID("Horizontal").key1.ToString())
				+" "+JaltatoRetro.Localization.Self.Get(InputProfileManager.Self.currentProfile.getBindingByID("Horizontal").key2.ToString());
			
			
			EvilGuiLabel lbMovementC = EvilGuiLabel.create("fadeIn.lbMovementC",movKeys, 52,	272, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbMovementC.setSkin("DifficultyTextTitle");
			
			EvilGuiLabel lbFire = EvilGuiLabel.create("fadeIn.lbFire",JaltatoRetro.Localization.Self.Get("lbFire"), 368,	232, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbFire.setSkin("DifficultyText");
						
			EvilGuiLabel lbBomb = EvilGuiLabel.create("fadeIn.lbBomb",JaltatoRetro.Localization.Self.Get("lbBomb"), 368,	262, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbBomb.setSkin("DifficultyText");
			
			
			EvilGuiLabel lbFlip = EvilGuiLabel.create("fadeIn.lbFlip",JaltatoRetro.Localization.Self.Get("lbFlip"), 368,	292, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbFlip.setSkin("DifficultyText");
			
			// The key labels reuse the y offsets of lbFire, lbBomb and lbFlip, so each binding
			// shares a row with its action, but are realigned top right.
			EvilGuiLabel lbFireC = EvilGuiLabel.create("fadeIn.lbFireC",JaltatoRetro.Localization.Self.Get(InputProfileManager.Self.currentProfile.getBindingByID("Fire").key1.ToString()), 368,	232, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbFireC.setSkin("DifficultyTextTitle");		
			lbFireC.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
			
			EvilGuiLabel lbBombC = EvilGuiLabel.create("fadeIn.lbBombC",JaltatoRetro.Localization.Self.Get(InputProfileManager.Self.currentProfile.getBindingByID("Bomb").key1.ToString()), 368,	262, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbBombC.setSkin("DifficultyTextTitle");
			lbBombC.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
			
			EvilGuiLabel lbFlipC = EvilGuiLabel.create("fadeIn.lbFlipC",JaltatoRetro.Localization.Self.Get(InputProfileManager.Self.currentProfile.getBindingByID("Flip").key1.ToString()), 368,	292, bgimage , EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);						
			lbFlipC.setSkin("DifficultyTextTitle");
			lbFlipC.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
			
			Easing.easeFloat(0f,1f,0.8f,EasingType.InOutCubic).setOnEasingProgressFloat(
			(Easing es, float val) => {
				if(difficultyPanel != null)
					difficultyPanel.setAlpha(val);	
				if (difficultyTitle != null)
					difficultyTitle.setAlpha(val);	
				if (difficultyText != null)
					difficultyText.setAlpha(val);	
				if (controlsPanel != null)
					controlsPanel.setAlpha(val);	
				if (controlsText != null)
					controlsText.setAlpha(val);	
				if (bgimage != null)
					bgimage.setAlpha(val);	
			});
		}		
		
		// Incremented after the panel is named, so the next instance's panel name differs.
		GUIGameFadeInScript.InstanceCounter++;
	}
	
	public void Update()
	{
		// Pause is called on every frame after the third, not once, until the fade-out ends and
		// Resume runs.
		this.nFrames ++;
		
		if (nFrames > 3)
		{				
			JaltatoRetro.JaltatoRetroGame.current.Pause();
		}
		
		if (nFrames < 20)
			return;
		
		// One-time setup: the loading text becomes a skip prompt matching the input device.
		if (!ready) 
		{
			if (!IsLose)
			{
				if (!GameOptions.Self.controllerConnected())
					textLabel.setText(JaltatoRetro.Localization.Self.Get("Enter_To_Skip"));
				else
					textLabel.setText(JaltatoRetro.Localization.Self.Get("Controller_To_Skip"));
			}
			
			
			
			// Both ends are 1, so for one second each callback sets the black panel back to full
			// opacity.
			Easing.easeFloat(1.0f,1.0f,1f,EasingType.InOutQuintic).setOnEasingProgressFloat(
				(Easing es, float val) => {
					blackScreenColor.a = val;
					
					if(blackScreen != null)
						blackScreen.setColor(blackScreenColor);
				});				
			
			ready = true;
		}
		else if (!IsLose)
		{
			// Alpha 0.5 + cos(7.5t)/2 swings between 1 and 0, a full cycle about every 0.84
			// seconds; at t = 0 it is 1.
			textLabel.setColor( new Color(1,1,1,0.5f+Mathf.Cos(Time.time*7.5f)/2f) );
		}
			
								
		// With IsLose set, this is true on the first frame past the wait, so the overlay dismisses
		// itself without input.
		if (telvaTro.Accessibiliy.AccessibilityManager.currentKeyb.OnOk() || IsLose || Input.GetMouseButtonDown(0))
		{
			// Checking go keeps OnEnd to one call while the skip condition holds on later frames.
			if (!go)
			{
				if (OnEnd != null) OnEnd();		
			}
			
			go = true;
									
		}
		
		if (!go)
			return;

		// Alpha falls by deltaTime each frame, so from 1 the fade lasts about one second; at 60
		// fps each frame removes about 0.0167.
		if (blackScreenColor.a > 0f)
		{
			blackScreenColor.a -= Time.deltaTime;				
			blackScreen.setColor(blackScreenColor);
			
			Color color = new Color(1.0f,1.0f,1.0f,blackScreenColor.a);
				
			textLabel.setColor(color);
			
			if (!IsLose)
			{
				if(difficultyPanel!=null || bgimage != null)
				{					
					if (difficultyPanel != null)
						difficultyPanel.setColor(color);
					if (difficultyText != null)
						difficultyText.setColor(color);
					if (controlsPanel != null)
						controlsPanel.setColor(color);
					if (controlsText != null)
						controlsText.setColor(color);
					
					// setAlpha also fades the help labels that sit on bgimage.
					if (bgimage != null)
					{
						bgimage.setAlpha(color.a);
					}
						
				}
			}
		}
		else
		{											
			// Resume the game, remove the "fadeIn" widgets, clear _current so Get starts over,
			// then remove this component.
			JaltatoRetro.JaltatoRetroGame.current.Resume();
			EvilGui.instance().destroyGui("fadeIn");
			_current = null;
			Destroy(this);
		}
	}
}
