/*
 * Runs the main menu. It ties the Steam overlay to game pause and resume, applies the stored music
 * and effects volumes, and builds a button list whose entries depend on the platform and on Steam
 * being available. createTicker slides a ticker strip in from the right edge and places three link
 * icons at the top right. Most buttons destroy the menu and change the logic state, while the gfx
 * button cycles camera setups in place. A quit request, whether from the Quit button or from the
 * logic's OnQuit event, goes through CreateSureToQuitModal, which pauses the game behind a yes/no
 * dialog that either exits the application or re-enters the main menu state.
 */
using System.Collections.Generic;
using UnityEngine;
using telvaTro.GUI3D;
using telvaTro.Accessibiliy;


namespace JaltatoRetro
{
	public class JaltatoRetroViewState_MainMenu : JaltatoRetroViewState
	{
		protected IEvilGuiDefaultMenu menu;
		
		protected ModalDialogueBox2NEWGUI _backToMenuModal;
		private int frame=0;
		
		public JaltatoRetroViewState_MainMenu(JaltatoRetroView parentGameView) : base(parentGameView)
		{
			
		}

		protected override void SetUpViewContainer()
		{
			// The game is paused while the overlay is open and resumed when it closes.
			Steamworks.setSteamOverlayDelegate( (bool on)=>{
				if(on)JaltatoRetroGame.current.Pause();	
				else JaltatoRetroGame.current.Resume();	
			});
			
			
			
			JaltatoRetroGame.current.Garbaggia();
			// The shared MainMenu container is created only when no instantiated copy named
			// MainMenu(Clone) is already in the scene.
			if(GameObject.Find("MainMenu(Clone)")==null)			
				 base.SetUpViewContainer();
			
		}
		
		protected override void UnSetViewContainer()
		{
		}
		
		public override void Initialize()
		{
			Screen.showCursor=true;
			Screen.lockCursor=false;
			ResourcesManager.Self.DestroyViewLevelPrefab();
			
			AccessibilityManager.Self.Clear();
			
			base.Initialize();
			
			
			// Music
			float fMusic=OptionsManager.musicVolume/10.0f;
			// Stored volumes are divided by 10, so a setting of 7 gives 0.7 for both music and
			// effects.
			float fSfx=OptionsManager.sfxVolume/10.0f;
			
			
			// Sets the default params
			JaltatoRetroAudio.Self.setMusicVolume(fMusic );
			
			
			JaltatoRetroAudio.Self.setSfxVolume(fSfx );
			
			
			
			((JaltatoRetroLogicState_MainMenu)logic).OnQuit+=CreateSureToQuitModal;
			
			// OnQuit, subscribed just above, raises the same confirmation as the Quit button, and
			// the cast requires logic to be a JaltatoRetroLogicState_MainMenu. Buttons appear in
			// the order added, with Quit always last.
			List<MenuButton> buttons=new List<MenuButton>();
			
			buttons.Add(MenuButton.create(Localization.Self.Get("Menu_NewGame"),hNewGameNEWGUI));
			buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Options"),hOptionsNEWGUI));
			
			
			// Controls appears in the editor even when mobile is detected, but the gfx entry below
			// always needs a non-mobile device.
			if(UnityEngine.Application.isEditor || !MobileDetailController.instance().isMobile)
				buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Controls"),hControlsNEWGUI));
			
			
			if(!MobileDetailController.instance().isMobile)
				buttons.Add(MenuButton.create("gfx: "+CameraManager.Self.selectedName,hGfxNEWGUI));
			
			// Leaderboards and Achievements are offered only when a Steam interface exists.
			if(Steamworks.SteamInterface!=null)
			 buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Leaderboards"),hLeaderBoard));
			buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Credits"),hCreditsNEWGUI));
			if(Steamworks.SteamInterface!=null)
			 buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Achievements"),hAchievements ));
			buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Quit"),hQuitNEWGUI));
			
			
			menu=EvilGuiDefaultMenu.Create(Localization.Self.Get("MainMenu"),buttons);
			
			
			createTicker();
			
		}
		
		
		public void createTicker()
		{
			EvilGuiComponent mpanel=EvilGui.instance().getComponent("mainPanel");
			
			// Example: a mainPanel at x 40 with width 400 gives tw = 448, and on a 1920-wide
			// screen tx = 1472.
			int tw=mpanel.w+mpanel.x+8;
			int tx=UnityEngine.Screen.width-tw;
			EvilGuiPanel tickerPanel=EvilGuiPanel.create("MainMenuGui.Ticker",tw,24,tx,48,null,EvilGuiComponent.Align.Bottom,EvilGuiComponent.Align.Left);
			tickerPanel.setSkin("PanelDark");
			tickerPanel.setClipArea(16,0,tickerPanel.w,tickerPanel.h);
			// The label starts far to the left with empty text; the LabelTicker component added
			// when the slide ends takes it over.
			EvilGuiLabel lbTicker=EvilGuiLabel.create("MainMenuGui.TickerLabel",string.Empty,-1000000,0,tickerPanel);
			lbTicker.setSkin("geo32");lbTicker.setAlignment(EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Right);
			
			Texture evilIcon=Resources.Load("Textures/info") as Texture2D;
			
			
			// The three 64-wide icons are placed 72 apart from the right edge (24, 96, 168), and
			// each opens an external web page on mouse down.
			EvilGuiImage btEvil=EvilGuiImage.create("MainMenuGui.Evil",evilIcon,24,24,64,64,null,EvilGuiComponent.Align.Top,EvilGuiComponent.Align.Right);
			
			Texture faceIcon=Resources.Load("Textures/facebook") as Texture2D;
			
			EvilGuiImage btFace=EvilGuiImage.create("MainMenuGui.Facebook",faceIcon,96,24,64,64,null,EvilGuiComponent.Align.Top,EvilGuiComponent.Align.Right);
			
			Texture twiIcon=Resources.Load("Textures/twitter") as Texture2D;
			
			EvilGuiImage btTwi=EvilGuiImage.create("MainMenuGui.Twitter",twiIcon,168,24,64,64,null,EvilGuiComponent.Align.Top,EvilGuiComponent.Align.Right);
			
			btTwi.registerDelegate("onMouseDown",(coords,cmp)=>{Application.OpenURL("http://twitter.com/jalvavo");});
			btFace.registerDelegate("onMouseDown",(coords,cmp)=>{Application.OpenURL("https://www.facebook.com/jalvavo");});
			btEvil.registerDelegate("onMouseDown",(coords,cmp)=>{Application.OpenURL("http://www.jalvavo.com");});
			
			// Eases the panel's x from the screen width to tw over a duration of 1 with cubic
			// in-out easing. The null checks keep the callbacks from touching a panel or label
			// that is null when they fire.
			Easing.easeFloat(Screen.width,tw,1,EasingType.InOutCubic).setOnEasingProgressFloat((es,val)=>{if(tickerPanel!=null)tickerPanel.x=Mathf.RoundToInt(val);})
			.setOnEasingComplete(()=>{
				 		
				 	if(lbTicker!=null)
				 		lbTicker.gameObject.AddComponent<LabelTicker>().TickMe(tickerPanel,lbTicker);
			});
		}
		
		
		public override void Update()
		{
			base.Update();
			
			++frame;
			
			// Reached only once, on the second Update, and removes the transition GUIs left by
			// ship selection or a level outro.
			if(frame==2)
			{
				EvilGui.instance().destroyGui("ShipSelectionTransition");		
				EvilGui.instance().destroyGui("LevelOutroTransition");
			}
		}
		
		public override void Destroy ()
		{
			DestroyButtons();
			// The ticker, its label and the icons are all named under the MainMenuGui prefix, so
			// this call removes them after the menu.
			EvilGui.instance().destroyGui("MainMenuGui");
 			base.Destroy ();
			
		}
		
		
		// helpers
		protected GUI3DTextPrefab CreateButtonAt(string placeHolderGOName,string txt)
		{
			// The placeholder must exist; otherwise GameObject.Find returns null and the parenting
			// below throws.
			GameObject placeHolderGO=GameObject.Find(placeHolderGOName);
			GUI3DTextPrefab prefab;
			prefab=GUI3DCommonFactory.TextCenter(0.0f,0.0f,16,txt);
			
			
			prefab.GameObject.transform.parent=placeHolderGO.gameObject.transform;
			prefab.GameObject.transform.localPosition=Vector3.zero;
			prefab.GameObject.transform.localScale=Vector3.one;
			
			prefab.GameObject.AddComponent<JaltatoButtonScript>();
			
			BoxCollider co=prefab.GameObject.AddComponent<BoxCollider>();
			
			// Keeps the collider's x and y size and sets its depth to 4.
			co.size=new Vector3(co.size.x,co.size.y,4);
			return prefab;
		}
		
		protected void EnableButtons()
		{
		}
		protected void DisableButtons()
		{
			// The menu is destroyed outright, so any handler that calls this before changing state
			// leaves no menu behind.
			menu.Destroy();
		}
		
		protected void DestroyButtons()
		{
			DisableButtons();
		}


		public void hAchievements(Vector3 coords,EvilGuiComponent cmp)
		{
			// Without a Steam interface the click does nothing.
			if(Steamworks.SteamInterface==null)return;
			Steamworks.SteamInterface.Friends.ActivateGameOverlay(ManagedSteam.OverlayDialog.Achievements);
			
			
			
		}
		
		public void hLeaderBoard(Vector3 coords,EvilGuiComponent cmp)
		{
			AccessibilityManager.Self.Clear();
			
			// The leaderboard parameters are static and are set before the state change: the
			// Campaign board, global users, entries 0 to 10.
			JaltatoRetroViewState_LeaderBoard.setLeaderboardParams("Campaign",ManagedSteam.SteamTypes.LeaderboardDataRequest.GlobalUsers,0,10);
	
			logic.Change(new JaltatoRetroLogicState_LeaderBoard(JaltatoRetroGame.current.logic));
		}
		
		public void hNewGameNEWGUI(Vector3 coords,EvilGuiComponent cmp)
		{
			// The menu and accessibility entries are cleared before campaign selection builds its
			// own.
			DestroyButtons();
			
			AccessibilityManager.Self.Clear();
			((JaltatoRetroLogicState_MainMenu)logic).Change(new JaltatoRetroLogicState_MainMenu_CampaignSelection(JaltatoRetroGame.current.logic));
			
		}
		
		
		
		public void hOptionsNEWGUI(Vector3 coords,EvilGuiComponent cmp)
		{
			DisableButtons();
			((JaltatoRetroLogicState_MainMenu)logic).Change(new JaltatoRetroLogicState_Options(JaltatoRetroGame.current.logic));
		}
		
		public void hControlsNEWGUI(Vector3 coords,EvilGuiComponent cmp)
		{
 			DisableButtons();
			((JaltatoRetroLogicState_MainMenu)logic).Change(new JaltatoRetroLogicState_Controls(JaltatoRetroGame.current.logic));
		}
		
	
		public void hGfxNEWGUI(Vector3 coords,EvilGuiComponent cmp)
		{
			// Cycles to the next camera setup and relabels the clicked button in place instead of
			// rebuilding the menu. cmp must be an EvilGuiButton.
			CameraManager.Self.ChooseNext();
			((EvilGuiButton)cmp).labelScript.setText("gfx: "+CameraManager.Self.selectedName);
		}
		
		
		public void hCreditsNEWGUI(Vector3 coords,EvilGuiComponent cmp)
		{
			DisableButtons();
			((JaltatoRetroLogicState_MainMenu)logic).Change(new JaltatoRetroLogicState_Credits(JaltatoRetroGame.current.logic));
		}
		
		
		
		public void hQuitNEWGUI(Vector3 coords,EvilGuiComponent cmp)
		{
			CreateSureToQuitModal();		
		}
		
		protected void CreateSureToQuitModal()
		{
			// Prevents several clicks when modal on screen
			
			if(_backToMenuModal!=null)
			{
				// A second request while the modal is open acts like No: the dialog is removed,
				// the main menu state is re-entered, the field is cleared and the game resumes.
				_backToMenuModal.Destroy();
				logic.Change(new JaltatoRetroLogicState_MainMenu(JaltatoRetroGame.current.logic));
				_backToMenuModal=null;
				JaltatoRetroGame.current.Resume();
				return;
			}
			
			// Requests made while the game is already paused, such as with the overlay open, are
			// ignored.
			if(JaltatoRetroGame.current.paused)return;
			JaltatoRetroAudio.Self.PlaySound("Menu_Back");
			
			AccessibilityManager.Self.Clear();
			// The game was just checked as not paused, so this toggle pauses it while the dialog
			// is up.
			JaltatoRetroGame.current.Pause_Resume();
			
			
			_backToMenuModal=new ModalDialogueBox2NEWGUI(Localization.Self.Get("Modal_SureToQuit_msg"),Localization.Self.Get("Modal_SureToQuit_yes"),Localization.Self.Get("Modal_SureToQuit_no"));
			
			// opt1 is the yes option and opt2 the no option, matching the order of the localized
			// labels passed to the constructor.
			_backToMenuModal.opt1Button.registerDelegate("onMouseUp",this.hModalYes);
			_backToMenuModal.opt2Button.registerDelegate("onMouseUp",this.hModalNo);
		}
		
		public void hModalYes(Vector3 coords,EvilGuiComponent cmp)
		{
			// Yes removes the dialog and exits the application.
			_backToMenuModal.Destroy();			
			Application.Quit();
		}
		
		public void hModalNo(Vector3 coords,EvilGuiComponent cmp)
		{
			_backToMenuModal.Destroy();
			JaltatoRetroGame.current.Resume();
			// No resumes the game and re-enters the main menu state, which builds a fresh menu.
			logic.Change(new JaltatoRetroLogicState_MainMenu(JaltatoRetroGame.current.logic));
		}
	}
}
