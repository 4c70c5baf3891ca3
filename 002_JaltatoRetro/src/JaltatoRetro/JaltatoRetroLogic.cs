/*
 * Drives the game's flow as a state machine inherited from Stateable. Construction stores the
 * game, starts the metrics and enters the preloader state, and Update advances the current state
 * once per call. The logic methods move between level intro, game and outro states by asking the
 * current state, cast to JaltatoRetroLogicState, to change at once or after a 2-second delay.
 * Level and next-step names reach those states through their static fields rather than through
 * arguments. Win paths report Steam achievements, pause the level timeline and tear down the HUD,
 * and the stats for these steps live in the JaltatoRetroStats.Self singleton.
 */
using UnityEngine;
using System;
using telvaTro.Processes;
using telvaTro.States;
using telvaTro.Accessibiliy;
using System.Xml.Serialization;



namespace JaltatoRetro
{
	public class JaltatoRetroLogic:Stateable,IJaltatoRetroLogic,IProcess
	{
		#region IJaltatoRetroLogic implementation
	
	
		
		/// <summary>
		/// Always false, so this logic never reports that it ignores pause.
		/// </summary>
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}
		
		public JaltatoRetroGame parentGame
		{
			get
			{
				return _parentGame;
			}
		}
		
		public Player player
		{
			get {
				return _player;
			}
			set {
				_player=value;
			}
		}
		
		
		public JaltatoRetroLogicMetric metrics{
		
			get{
				return _metrics;
			}
			
		}
		
		#endregion
		#region Construct
		
		
		/// <summary>
		/// Field initializers run before this body, so _metrics already exists when InitApplication
		/// is called. Initialize then enters the preloader state.
		/// </summary>
		public JaltatoRetroLogic( JaltatoRetroGame game):base()
		{
			_parentGame=game;
			metrics.InitApplication(); 
			Initialize();
			
		}
		
		#endregion
		#region IProcess Implementation
		
		
		
		public delegate void LogicEvent(JaltatoRetroLogic logic);
		/// <summary>
		/// A public delegate field, so any holder may replace or chain handlers.
		/// DispatchChangeState invokes it with this logic when at least one is set.
		/// </summary>
		public LogicEvent onChangeState;
		
		
		override public void Initialize()
		{
			base.Initialize();
			Trace.Log("::Initialize JaltatoRetroLogic");
			
			// The first state entered; the other states are reached from here through the logic
			// methods below.
			StateManager.Change(new JaltatoRetroLogicState_PreLoader(this));
			
		}
		
		public void Update()
		{
			StateManager.Update();
		}
		
		public void Destroy()
		{
			
			
			
		}
		
		public bool IsDelay(string val)
		{
			
			return true; 
		}
		
		
		
		#endregion
		
		
		#region Logic Methods

		public void DispatchChangeState()
		{
			if (onChangeState!=null)
			{
				onChangeState(this);	
			}
		}
	
		public void NewGame()
		{
			NewGame (JaltatoRetroDef.Self.Config.StartLevelName);
		}
		
		
		/// <summary>
		/// Passes whatever LEVELNAME already holds, so this restarts the level most recently set by
		/// NewGame, ChangeLevel or ChangeLevelWithIntro.
		/// </summary>
		public void NewGameSelectingLevelFromLEVELNAME()
		{
			NewGame(JaltatoRetroLogicState_Game.LEVELNAME);
		}
		
		
		/// <summary>
		/// The static LEVELNAME must be set before the intro state is created, because the states
		/// read the level from it. Ship attributes are reset for a new game, which includes the
		/// life count taken from this level's definition.
		/// </summary>
		public void NewGame(string levelName)
		{
			JaltatoRetroLogicState_Game.LEVELNAME=levelName;
			JaltatoRetroStats.Self.SetUpPlayerShipAttributesForNewGame(JaltatoRetroDef.Self.GetLevelDef(levelName));
			((JaltatoRetroLogicState)StateManager.Current).Change(new JaltatoRetroLogicState_LevelIntro(this));
		}
		
		
		/// <summary>
		/// Goes straight to the game state and leaves the ship attributes as they are, unlike
		/// NewGame, which resets them and shows the intro.
		/// </summary>
		public void ChangeLevel(string levelName)
		{
			JaltatoRetroLogicState_Game.LEVELNAME=levelName;
			((JaltatoRetroLogicState)StateManager.Current).Change(new JaltatoRetroLogicState_Game(this));
		}
		public void ChangeLevelWithIntro(string levelName)
		{
			JaltatoRetroLogicState_Game.LEVELNAME=levelName;
			((JaltatoRetroLogicState)StateManager.Current).Change(new JaltatoRetroLogicState_LevelIntro(this));
		}
		
		
		/// <summary>
		/// Achievements are checked first, while this level's stats are still in place. The
		/// timeline is paused so the level stops during the 2-second delay. The next level is
		/// unlocked in saved prefs and handed to the win outro through its static NEXTLEVELNAME.
		/// </summary>
		public void Win(string nextLevelName)
		{
			onWin();
			if (LevelLogic.current!=null)
			{
				LevelLogic.current.timeLine.paused=true;
			}
			JaltatoRetroStats.Self.UnlockLevel(nextLevelName);
			JaltatoRetroLogicState_LevelOutro_Win.NEXTLEVELNAME=nextLevelName;
			((JaltatoRetroLogicState)StateManager.Current).ChangeDelay(typeof(JaltatoRetroLogicState_LevelOutro_Win),2f);
			if (InGameHUD.current!=null)
			{
				InGameHUD.current.Destroy();	
			}
		}
		
		public void WinToState(string nextStateName)
		{
			onWin();
			// The state type is found by name as JaltatoRetroLogicState_ plus the argument. If no
			// such type exists, the call does nothing beyond onWin.
			Type stateType=ReflectionUtils.GetTypeUsingAssembly("JaltatoRetro.JaltatoRetroLogicState_"+nextStateName,this);
			if (stateType!=null)
			{
				if (LevelLogic.current!=null)
				{
					LevelLogic.current.timeLine.paused=true;
				}
				
				((JaltatoRetroLogicState)StateManager.Current).ChangeDelay(stateType,2f);
				
				JaltatoRetroStats.Self.SetUpPlayerShipAttributesForNextLevel();
				
				if (InGameHUD.current!=null)
				{
					InGameHUD.current.Destroy();	
				}
		
				
			}
		}
		/// <summary>
		/// Builds the state now through Activator with this logic as the only constructor argument,
		/// so the target type needs such a constructor. Unlike WinToState, it does not pause the
		/// timeline, reset ship attributes or destroy the HUD.
		/// </summary>
		public void WinToStateImmediate(string nextStateName)
		{
			onWin();
			Type stateType=ReflectionUtils.GetTypeUsingAssembly("JaltatoRetro.JaltatoRetroLogicState_"+nextStateName,this);
			if (stateType!=null)
			{
				
				
				JaltatoRetroLogicState state=(JaltatoRetroLogicState)System.Activator.CreateInstance(stateType,this);
				((JaltatoRetroLogicState)StateManager.Current).Change(state);
				
				
				
				
		
				
			}
		}
		
		/// <summary>
		/// Routes through the win outro and passes a state name in NEXTSTATENAME instead of a level
		/// name, and no level is unlocked.
		/// </summary>
		public void WinToStateWithScore(string nextStateName)
		{
			onWin();
			if (LevelLogic.current!=null)
			{
				LevelLogic.current.timeLine.paused=true;
			}
			JaltatoRetroLogicState_LevelOutro_Win.NEXTSTATENAME=nextStateName;
			((JaltatoRetroLogicState)StateManager.Current).ChangeDelay(typeof(JaltatoRetroLogicState_LevelOutro_Win),2f);
			if (InGameHUD.current!=null)
			{
				InGameHUD.current.Destroy();	
			}
			
		}
		
		// COMPOUND
		public void WinToNextLevel()
		{
			// LEVELNAME holds the level being played, as stored when it was started, and is used
			// here to look up the one after it.
			string nextLevelName=JaltatoRetroDef.Self.GetNextLevelName(JaltatoRetroDef.Self.GetLevelFolder(),JaltatoRetroLogicState_Game.LEVELNAME);
			Win(nextLevelName);
		}
		
		/// <summary>
		/// Flawless is reported when every hit was an absorbed bullet. For example, 4 hits and 4
		/// absorbed gives 0 and reports it, while 5 and 4 does not. The floats are compared
		/// exactly.
		/// </summary>
		public void onWin()
		{
			float absorbed=JaltatoRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
			float hits=JaltatoRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue;
			
			if ((hits-absorbed)==0)
			{
				// Flawless
				SteamAchievementsManager.ReportAchievement("Flawless");
			}
			
			// RetroStyle is 1 whenever the camera selection was not "MODERN" when the level's
			// stats were set up.
			bool RetroStyle=	(JaltatoRetroStats.Self.GetLevelStat("RetroStyle").floatValue>0);
			
			
			if (RetroStyle)
			{
				SteamAchievementsManager.ReportAchievement("Nostalgia");
			}
				
		}
		
		/// <summary>
		/// Reports at most one difficulty achievement, for IDs "0" to "3", and at most one ship
		/// achievement. Any other ID reports nothing. It reads the ship through
		/// JaltatoRetroGame.current, so a player and a ship must exist.
		/// </summary>
		public void onWinCampaign()
		{
			
			if (JaltatoRetroOptions.currentDifficulty.ID == "3")
			{
				SteamAchievementsManager.ReportAchievement("Pure");
			}
			
			if (JaltatoRetroOptions.currentDifficulty.ID == "2")
			{
				SteamAchievementsManager.ReportAchievement("Arcade");
			}
			
			if (JaltatoRetroOptions.currentDifficulty.ID == "1")
			{
				SteamAchievementsManager.ReportAchievement("YoungGun");
			}
			
			if (JaltatoRetroOptions.currentDifficulty.ID == "0")
			{
				SteamAchievementsManager.ReportAchievement("Tourist");
			}
			
			if (JaltatoRetroGame.current.logic.player.ship.shipDef.ID == "Dart")
			{
				SteamAchievementsManager.ReportAchievement("RoastedAbruzzeseSkewer");
			}
			if (JaltatoRetroGame.current.logic.player.ship.shipDef.ID == "Wasp")
			{
				SteamAchievementsManager.ReportAchievement("InsectMan");
			}
			if (JaltatoRetroGame.current.logic.player.ship.shipDef.ID == "Mule")
			{
				SteamAchievementsManager.ReportAchievement("HeavyDuty");
			}
			
			if (JaltatoRetroGame.current.logic.player.ship.shipDef.ID == "Overseer")
			{
				SteamAchievementsManager.ReportAchievement("Achievement_Pretty");
			}
			
		}
		
		
		
		public void Lose()
		{
			LoseDo();
		}
		
		/// <summary>
		/// Only destroys the ship and does not call LoseDo itself.
		/// </summary>
		public void LoseAndDestroyPlayerShip()
		{
			PlayerViewShip.current.logic.DestroyShip();
				
		}
		
		
		/// <summary>
		/// Schedules the lose outro 2 seconds out, restores Health to its default and removes the
		/// HUD.
		/// </summary>
		public void LoseDo()
		{
			((JaltatoRetroLogicState)StateManager.Current).ChangeDelay(typeof(JaltatoRetroLogicState_LevelOutro_Lose),2f);
			JaltatoRetroStats.Self.GetLevelStat("Health").RevertToDef();
			
			if (InGameHUD.current!=null)
			{
				InGameHUD.current.Destroy();	
			}
			
		}
		
		
		
		/// <summary>
		/// Also serves as the open-dialog flag: non-null means the modal is showing.
		/// </summary>
		protected ModalDialogueBox2NEWGUI _backToMenuModal;
		/// <summary>
		/// Acts as a toggle. A call while the modal is open closes it and resumes the game. A call
		/// while the game is already paused with no modal does nothing. Otherwise it pauses and
		/// shows the dialog with a localized message and fixed yes/no labels, and the caller's
		/// handlers fire on mouse-up.
		/// </summary>
		protected void CreateYesNoModal(string message,EvilGuiComponent.EvilGuiEvent onYes,EvilGuiComponent.EvilGuiEvent onNo)
		{
			if (_backToMenuModal!=null)
			{
				_backToMenuModal.Destroy();
				_backToMenuModal=null;
				JaltatoRetroGame.current.Resume();
				
				return;
			}
			if (JaltatoRetroGame.current.paused)
			{
				return;
			}
			
			JaltatoRetroAudio.Self.PlaySound("Menu_Back");
			AccessibilityManager.Self.Clear();
			JaltatoRetroGame.current.Pause_Resume();
			_backToMenuModal=new ModalDialogueBox2NEWGUI(Localization.Self.Get(message),Localization.Self.Get("Modal_FromGameToMenu_yes"),Localization.Self.Get("Modal_FromGameToMenu_no"));
			_backToMenuModal.opt1Button.registerDelegate("onMouseUp",onYes);
			_backToMenuModal.opt2Button.registerDelegate("onMouseUp",onNo);
			
		}
		
		/// <summary>
		/// Requires the modal to be open. It closes the modal, resumes, then restarts the level
		/// named in LEVELNAME from its intro with new-game attributes.
		/// </summary>
		public void hModalYes(Vector3 coords, EvilGuiComponent cmp)
		{
			
			
			_backToMenuModal.Destroy();
			_backToMenuModal=null;
			JaltatoRetroGame.current.Resume();
			
			JaltatoRetroStats.Self.GetLevelStat("Health").RevertToDef();
			if (InGameHUD.current!=null)
			{
				InGameHUD.current.Destroy();
			}
			
			JaltatoRetroStats.Self.SetUpPlayerShipAttributesForNewGame(JaltatoRetroDef.Self.GetLevelDef(JaltatoRetroLogicState_Game.LEVELNAME));
			((JaltatoRetroLogicState)StateManager.Current).Change(new JaltatoRetroLogicState_LevelIntro(this));
		}
		/// <summary>
		/// Closes the modal and treats the answer as a loss, following the same steps as LoseDo.
		/// </summary>
		public void hModalNo(Vector3 coords, EvilGuiComponent cmp)
		{
			
			_backToMenuModal.Destroy();
			_backToMenuModal=null;
			JaltatoRetroGame.current.Resume();
			
			((JaltatoRetroLogicState)StateManager.Current).ChangeDelay(typeof(JaltatoRetroLogicState_LevelOutro_Lose),2f);
			
			JaltatoRetroStats.Self.GetLevelStat("Health").RevertToDef();
			if (InGameHUD.current!=null)
			{
				InGameHUD.current.Destroy();	
			}
			
		}
		
		public void UnlockAchievement(string achievementName)
		{
			SteamAchievementsManager.ReportAchievement(achievementName);
		}
	
		
		
		#endregion
		
		
		
		#region  State Methods 
		
			
		#endregion	
		#region ATTRIBUTE
		/// <summary>
		/// The game passed to the constructor and exposed through parentGame.
		/// </summary>
		protected JaltatoRetroGame _parentGame;
		
		public bool loseCalled;
		
		public JaltatoRetroLogicMetric _metrics=new JaltatoRetroLogicMetric();
		#endregion
		
		#region PROPERTY
		//PLAYER;
		protected Player _player;
		
		#endregion
	}
}
