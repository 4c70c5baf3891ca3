/*
 * Handles the end-of-level score upload. Setting up the view removes the outro transition GUI and
 * calls SendScore. With a Steam interface, SendScore opens a yes/no modal and pauses the game;
 * without one, it returns to the main menu once a slide easing ends. Yes resumes and calls
 * RequestSaveScore, which shows connecting feedback and pushes the score to the level's
 * leaderboard. The upload callback reports an achievement for a top-15% rank on four named boards,
 * then opens that leaderboard. No, or Escape at any time, closes the modal, resumes and goes to
 * the main menu.
 */
using ManagedSteam.CallbackStructures;
using ManagedSteam.SteamTypes;
using UnityEngine;
using telvaTro.Accessibiliy;

namespace JaltatoRetro
{	
	/// <summary>
	/// Class included in <code>JaltatoRetroView.cs</code>
	/// </summary> 
	public class JaltatoRetroViewState_SendScore : JaltatoRetroViewState
	{

        protected EvilGuiPanel _mainPanel;
        protected EvilGuiLabel _scoreLabel;

        protected EvilGuiLabel _insertNameLabel;
        protected EvilGuiText _insertNameTextField;

        /// <summary>
        /// Name of the GUI removed in Destroy.
        /// </summary>
        protected string _guiName = "SendScore";

        /// <summary>
        /// Non-null while the send-score dialog is open, so a second CreateSureToQuitModal call
        /// closes it.
        /// </summary>
        protected ModalDialogueBox2NEWGUI _sendScoreModal;

        public JaltatoRetroViewState_SendScore(JaltatoRetroView parentGameView) : base(parentGameView) { }

        protected override void SetUpViewContainer()
        {
            base.SetUpViewContainer();
            // The level's outro transition GUI is removed before the score dialog appears.
            EvilGui.instance().destroyGui("LevelOutroTransition");
            SendScore();
        }

		public override void Update()
		{
            base.Update();

            // Escape leaves without uploading: it closes the dialog if one is open and resumes
            // before switching to the main menu.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (_sendScoreModal != null)
                {
                    this._sendScoreModal.Destroy();
                }
                this._sendScoreModal = null;
                JaltatoRetroGame.current.Resume();
                logic.Change(new JaltatoRetroLogicState_MainMenu(JaltatoRetroGame.current.logic));
            }
		}


        public void SendScore()
        {
            if (Steamworks.SteamInterface != null)
            {
                CreateSureToQuitModal();
            }
            // With a 1080-pixel-high screen the panel slides from y 0 to -360; the position is
            // written only while _mainPanel is set.
            Easing.easeFloat(0, -Screen.height / 3f, 1, EasingType.Linear).setOnEasingProgressFloat(delegate(Easing es, float val)
            {
                if (this._mainPanel != null)
                {
                    this._mainPanel.y = (int)val;
                }
            }
            ).setOnEasingComplete(delegate()
            {
                // Without Steam no dialog was opened, so the end of the slide itself returns to
                // the main menu.
                if (Steamworks.SteamInterface == null)
                {
                    JaltatoRetroGame.current.Resume();
                    logic.Change(new JaltatoRetroLogicState_MainMenu(JaltatoRetroGame.current.logic));
                }
            }
            );
        }

        protected void RequestSaveScore()
        {
            // The connecting feedback stays until ResponseSaveScore removes it inside the upload
            // callback.
            JaltatoRetroViewState.CreateConnectingFeedback();
            
            string levelName = JaltatoRetroLogicState_Game.LEVELNAME;

            string shipName = GetLastShipName();
            
            // Retro style counts as on when the level stat "RetroStyle" is above zero.
            bool retroStyle = JaltatoRetroStats.Self.GetLevelStat("RetroStyle").floatValue > 0 ? true : false;
            

            SteamLeaderboards.pushLeaderboardScore(this.GetLeaderBoardName(), this.GetLastGlobalScore(), shipName, retroStyle, delegate(LeaderboardScoreUploaded score)
            {
                // The new rank is divided by the board's entry count; rank 12 of 100 entries gives
                // 0.12, inside the 0.15 limit.
                int count = Steamworks.SteamInterface.Stats.GetLeaderboardEntryCount(score.Leaderboard);
                float percentage = score.RankNew / (float)count;


                // Each check pairs the top-15% limit with one board name, so an upload reports at
                // most one of these achievements.
                if (percentage <= 0.15f && GetLeaderBoardName() == "Campaign")
                {
                    //STEAM ACHIEVEMENT
                    SteamAchievementsManager.ReportAchievement("Strongman");
                }

                if (percentage <= 0.15f && GetLeaderBoardName() == "The shield nebula")
                {
                    //STEAM ACHIEVEMENT
                    SteamAchievementsManager.ReportAchievement("Justascratch");
                }

                if (percentage <= 0.15f && GetLeaderBoardName() == "The lighthouse")
                {
                    //STEAM ACHIEVEMENT
                    SteamAchievementsManager.ReportAchievement("Achievement_PirateSlayer");
                }

                if (percentage <= 0.15f && GetLeaderBoardName() == "Ice canyon")
                {
                    //STEAM ACHIEVEMENT
                    SteamAchievementsManager.ReportAchievement("Achievement_Parsecs");
                }

                // Runs after the achievement checks, inside the same upload callback.
                this.ResponseSaveScore();
            });
        }

        public void ResponseSaveScore()
        {
            JaltatoRetroViewState.DestroyConnectingFeedback();
            // Opens the same leaderboard the score went to, showing up to ten entries around the
            // user's rank.
            JaltatoRetroViewState_LeaderBoard.setLeaderboardParams(this.GetLeaderBoardName(), LeaderboardDataRequest.GlobalAroundUser, 0, 10);
            logic.Change(new JaltatoRetroLogicState_LeaderBoard(JaltatoRetroGame.current.logic));
        }

        protected string GetLeaderBoardName()
        {
            // The board name comes from the current level's definition, so uploads and achievement
            // checks both follow LEVELNAME.
            return JaltatoRetroDef.Self.GetLevelDef(JaltatoRetroLogicState_Game.LEVELNAME).LeaderBoardTable;
        }
        protected int GetLastGlobalScore()
        {
            return (int) JaltatoRetroGame.current.logic.player.currentGlobalScore;
        }

        protected string GetLastShipName()
        {
            return JaltatoRetroGame.current.logic.player.ship.shipDef.ID;
        }

        public override void Destroy()
        {
            EvilGui.instance().destroyGui(this._guiName);
            base.Destroy();
        }

        /// <summary>
        /// Same toggle as the options apply dialog: a second call closes the open dialog and
        /// resumes, an already paused game blocks opening, and otherwise the game is paused and the
        /// dialog is shown.
        /// </summary>
        protected void CreateSureToQuitModal()
        {
            if (this._sendScoreModal != null)
            {
                this._sendScoreModal.Destroy();
                this._sendScoreModal = null;

                JaltatoRetroGame.current.Resume();
                return;
            }
            else if (JaltatoRetroGame.current.paused)
            {
                return;
            }
            JaltatoRetroAudio.Self.PlaySound("Menu_Back");
            AccessibilityManager.Self.Clear();
            JaltatoRetroGame.current.Pause_Resume();
            this._sendScoreModal = new ModalDialogueBox2NEWGUI(Localization.Self.Get("Modal_SendScore_msg"), Localization.Self.Get("Modal_SureToQuit_yes"), Localization.Self.Get("Modal_SureToQuit_no"));
            this._sendScoreModal.opt1Button.registerDelegate("onMouseUp", this.hModalYes);
            this._sendScoreModal.opt2Button.registerDelegate("onMouseUp", this.hModalNo);
        }

        public void hModalYes(Vector3 coords, EvilGuiComponent cmp)
        {
            // The dialog is closed and the game resumed before the upload starts; the panel then
            // slides from its current y to one screen height above.
            this._sendScoreModal.Destroy();
            this._sendScoreModal = null;
            JaltatoRetroGame.current.Resume();
            this.RequestSaveScore();

            if (this._mainPanel != null)
            {
                Easing.easeFloat(this._mainPanel.y, -Screen.height, 1, EasingType.Linear).setOnEasingProgressFloat(delegate(Easing es, float val)
                {
                    if (this._mainPanel != null)
                    {
                        this._mainPanel.y = (int)val;
                    }
                });
            }
        }

        public void hModalNo(Vector3 coords, EvilGuiComponent cmp)
        {
            this._sendScoreModal.Destroy();
            this._sendScoreModal = null;
            JaltatoRetroGame.current.Resume();
            logic.Change(new JaltatoRetroLogicState_MainMenu(JaltatoRetroGame.current.logic));
        }
   }
}
