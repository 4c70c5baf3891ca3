/*
 * Runs the in-game view. On entry it clears pooled bullets and prefabs, then builds the scene,
 * player ship, camera and HUD from the current logic and resumes play. Each frame it ticks those
 * views and watches for a back or pause input, which toggles a confirmation dialogue that pauses
 * the game. Confirming saves stats, zeroes the ship's lives and switches logic to level selection;
 * declining closes the dialogue and resumes. Destroy tears the views down in creation order.
 */
using UnityEngine;
using telvaTro.Events;
using telvaTro.Accessibiliy;
namespace JaltatoRetro
{
	public class JaltatoRetroViewState_Game : JaltatoRetroViewState
	{
		protected GameSceneView _gameViewScene;
		protected GameCameraView _gameViewCamera;
		protected PlayerViewShip _playerViewShip;
		protected ModalDialogueBox2NEWGUI _backToMenuModal;
		
		public JaltatoRetroViewState_Game(JaltatoRetroView parentGameView) : base(parentGameView)
		{
		}
		
		public override void Initialize ()
		{
			base.Initialize ();
			
			BulletFactory.Self.ReleaseAllBulletsOfAllTypes();
			ResourcesManager.Self.prefabPoolManager.Clear();
			CameraManager.Self.Update();
			
			// hFadeInEnd runs when the fade-in script raises OnEnd, so the LOADED event and the
			// ship intro path start only after that fade-in finishes.
			GUIGameFadeInScript.Get().OnEnd += hFadeInEnd;
			
			InitializeDo();

			EvilGui.instance().destroyGui("LevelOutroTransition");
		}

		protected void InitializeDo()
		{
			GameCameraView.pause = false;
			
			if(Screen.fullScreen)
			{
				Screen.showCursor = false;
				Screen.lockCursor = true;
			}
						
			// Order matters because the camera is built from _playerViewShip, so the ship must
			// exist first. The HUD is not kept in a field; Update and DestroyHUD reach it through
			// InGameHUD.current.
			CreateGameScene();
			CreatePlayerShip();
			CreateGameCamera();
			CreateHUD();
			
			JaltatoRetroGame.current.Resume();
		}

		public void hFadeInEnd()
		{
			IEventManager evm = ApplicationManager.Services.Get<IEventManager>() as IEventManager;

			evm.WriteEvent(LevelLogic.current, "LOADED");

			// After a losing fade-in no intro path is spawned. Otherwise the prefab is
			// instantiated and renamed to drop Unity's "(Clone)" suffix.
			if(!GUIGameFadeInScript.IsLose)
			{
				GameObject ip = GameObject.Instantiate(Resources.Load("ShipIntroPathScript")) as GameObject;
				ip.name = "ShipIntroPathScript";
				ShipIntroPathScriptController introPath = ip.GetComponent<ShipIntroPathScriptController>();
			}
		}
		
		public override void Update ()
		{
			if(_gameViewScene != null)
			{
				_gameViewScene.Update();
			}
			
			if(_playerViewShip != null)
			{
				_playerViewShip.Update();	
			}
				
			if(InGameHUD.current != null)
			{
				InGameHUD.current.Update ();
			}
			base.Update ();
			
			if(InputProfileManager.Self.getButtonDown("Back") || Input.GetKeyDown(KeyCode.Escape) || MobileControls.pausePress)
			{
				// The mobile pause press is a flag that stays set, so it is cleared here to act
				// only once; any of the three inputs opens the dialogue, or closes it if it is
				// already shown.
				MobileControls.pausePress = false;
				CreateBackToMenuModal();
			}
		}
		
		public override void Destroy ()
		{
			DestroyGameScene();
			DestroyPlayerShip();
			DestroyGameCamera();	
			DestroyHUD();
			
			base.Destroy ();
		}

		protected void CreateGameScene ()
		{
			_gameViewScene = GameSceneView.Create ();
			// The logic state must be a JaltatoRetroLogicState_Game, or this cast throws
			// InvalidCastException.
			_gameViewScene.InitializeViewFromLevelLogic (((JaltatoRetroLogicState_Game)logic).level);
		}
		
		protected void CreatePlayerShip ()
		{
			_playerViewShip = PlayerViewShip.CreateFromLogic(JaltatoRetroGame.current.logic.player.ship);
		}
		
		protected void CreateGameCamera ()
		{
			_gameViewCamera = GameCameraView.Create(_playerViewShip);
		}
		
		protected void CreateHUD ()
		{
			InGameHUD ingame = new InGameHUD();
			ingame.Initialize();
		}
		
		protected void DestroyPlayerShip ()
		{
			if(_playerViewShip == null)
			{
				return;
			}
			
			_playerViewShip.Destroy();
		}
		
		protected void DestroyGameScene ()
		{
			if(_gameViewScene == null)
			{
				return;
			}
			
			_gameViewScene.Destroy();
			
		}
		
		protected void DestroyGameCamera ()
		{
			if(_gameViewCamera == null)
			{
				return;
			}
			
			_gameViewCamera.Destroy();
		}
		
		protected void DestroyHUD ()
		{
			if(InGameHUD.current == null)
			{
				return;
			}
			
			InGameHUD.current.Destroy();
		}
		
		/// <summary>
		/// Creating the modal take in the back button
		/// </summary>
		protected void CreateBackToMenuModal ()
		{
			// A back press while the dialogue is open closes it and resumes, which makes the back
			// input a toggle.
			if(_backToMenuModal != null)
			{
				_backToMenuModal.Destroy();
				_backToMenuModal = null;
				JaltatoRetroGame.current.Resume();
				return;
			}
			
			
			// If the game is already paused without this dialogue, the press is ignored.
			if(JaltatoRetroGame.current.paused)
			{
				return;
			}
			
			JaltatoRetroAudio.Self.PlaySound("Menu_Back");
			
			AccessibilityManager.Self.Clear();
			
			JaltatoRetroGame.current.Pause_Resume();
			
			_backToMenuModal = new ModalDialogueBox2NEWGUI(
				Localization.Self.Get("Modal_FromGameToMenu_msg"),
				Localization.Self.Get("Modal_FromGameToMenu_yes"),
				Localization.Self.Get("Modal_FromGameToMenu_no"));
			
			_backToMenuModal.opt1Button.registerDelegate("onMouseUp", hModalYes);
			_backToMenuModal.opt2Button.registerDelegate("onMouseUp", hModalNo);

		}
		
		public void hModalYes (Vector3 coords, EvilGuiComponent cmp)
		{
			// The level's stats are added to the global totals and saved before the ship's
			// LifeNumber is zeroed and logic changes to level selection.
			JaltatoRetroStats.Self.DumpLevelStatsToGlobalStatsAdding();
			JaltatoRetroStats.Self.SaveGlobalStats();
			
			JaltatoRetroGame.destroying = true;
			
			JaltatoRetroGame.current.logic.player.ship.attributes.GetAttribute("LifeNumber").floatValue = 0;
			
			logic.Change(new JaltatoRetroLogicState_LevelSelection(JaltatoRetroGame.current.logic));
			
			_backToMenuModal.Destroy();
			_backToMenuModal = null;
			
			JaltatoRetroGame.current.Resume();
		}
		
		public void hModalNo (Vector3 coords, EvilGuiComponent cmp)
		{
			_backToMenuModal.Destroy ();
				
			_backToMenuModal = null;
			
			JaltatoRetroGame.current.Resume();
			
			// SetMousePointer is overridden empty below, so in this class the call has no effect.
			SetMousePointer();
		}
		
		protected override void SetMousePointer ()
		{
		}
	}
	
	
}
