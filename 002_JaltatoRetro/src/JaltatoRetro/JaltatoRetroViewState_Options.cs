/*
 * Drives the options screen. Initialize loads stored settings through initResolutions and builds a
 * menu of buttons. Each button's left and right callbacks cycle one value with wrap-around and
 * relabel that button, and redrawMenu relabels every button by ID after a language change. Volume
 * is sent to the audio at once, and difficulty and language go straight to their managers, while
 * resolution, window mode and quality stay pending in fields. back() saves directly unless
 * resolution or window mode differ from their starting values; in that case a pausing yes/no modal
 * first applies or reverts them, and saveAndClose then stores the settings and returns to the main
 * menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
    /// <summary>
    /// Class included in <code>JaltatoRetroView.cs</code>
    /// </summary> 
    public class JaltatoRetroViewState_Options : JaltatoRetroViewState
    {
        #region Attributes
        /// <summary>
        /// Built in Initialize; destroyed in Destroy or when the apply modal's yes button is
        /// pressed.
        /// </summary>
        private IEvilGuiDefaultMenu menu;
        /// <summary>
        /// Resolutions offered by OptionsManager; may be empty, which the resolution callbacks,
        /// redrawMenu, hModalYes and saveAndClose handle by falling back to the current screen.
        /// </summary>
        private List<Resolution> availableResolutions;
        /// <summary>
        /// Index into availableResolutions; -1 means none chosen, which saveAndClose turns into 0
        /// before indexing.
        /// </summary>
        private int selectedResolution;
        private int startingQuality = -1;
        /// <summary>
        /// Index into availableQuality; the quality callbacks keep it between 1 and Count - 1, and
        /// selectedQualityName falls back to the running level when it lies outside the list.
        /// </summary>
        private int selectedQuality;
        /// <summary>
        /// Resolution index at the time the screen opened; back() compares it with
        /// selectedResolution to decide whether the apply modal is needed.
        /// </summary>
        private int startingRes = -1;
        /// <summary>
        /// Window mode at the start, read from Screen.fullScreen in Initialize and again in
        /// redrawMenu.
        /// </summary>
        private bool startingFullScreenStatus;
        /// <summary>
        /// Pending window mode toggled by the fullscreen button; it reaches the screen only through
        /// hModalYes.
        /// </summary>
        private bool fullScreenStatus;
        private List<string> availableQuality;
        /// <summary>
        /// Volume steps run from 0 to 10 and serve both as an index into volumeLabels and, divided
        /// by 10, as the audio level.
        /// </summary>
        private int musicVolume;
        private int sfxVolume;
        private string[] volumeLabels;

        /// <summary>
        /// Non-null while the apply dialog is open, so a second CreateApplyModal call closes it
        /// instead of opening another.
        /// </summary>
        protected ModalDialogueBox2NEWGUI _applyModal;
        #endregion

        #region Constructors and destructors
        public JaltatoRetroViewState_Options(JaltatoRetroView parentGameView) : base(parentGameView) {}
        #endregion

        #region Music and sfx volume levels
        /// <summary>
        /// Builds eleven labels: index 0 is "mute" and indexes 1 to 10 hold their own number as
        /// text, so a volume step indexes its label directly.
        /// </summary>
        public string[] getVolumesArray()
        {
            string[] results = new string[11];
            results[0] = "mute";
            for (int i = 1; i <= 10; i++)
            {
                results[i] = "" + i;
            }
            return results;
        }
        #endregion
        
        /// <summary>
        /// Initialize lists and values with options data
        /// </summary> 
        public void initResolutions()
        {
            // Must run before any button label is built, because Initialize and redrawMenu index
            // volumeLabels with the volume steps loaded here.
            availableResolutions = OptionsManager.getAvailableResolutions();
            // Both indexes start equal, so back() sees no resolution change until a resolution
            // button moves selectedResolution.
            startingRes = selectedResolution = OptionsManager.startingRes;
            availableQuality = OptionsManager.getAvailableQualities();
            selectedQuality = OptionsManager.startingQuality;
            musicVolume = OptionsManager.musicVolume;
            sfxVolume = OptionsManager.sfxVolume;
            volumeLabels = getVolumesArray();
        }
        
        #region public methods
        /// <summary>
        /// Loads the MainMenu prefab as the view container only when no "MainMenu(Clone)" object is
        /// present in the scene; otherwise _viewContainer is left as it is.
        /// </summary>
        protected override void SetUpViewContainer()
        {
            GameObject mainMenu = GameObject.Find("MainMenu(Clone)");
            if(mainMenu == null)
            {
                _viewContainer = ResourcesManager.Self.LoadViewStatePrefab("MainMenu");
            }
        }
        /// <summary>
        /// Draw menu and buttons
        /// </summary> 
        public override void Initialize()
        {
            AccessibilityManager.Self.Clear();
            base.Initialize();
            //get settings
            this.initResolutions();
            // The first labels show the live screen size and quality level rather than the stored
            // indexes; redrawMenu and the callbacks later show the selected values.
            string resLabel = Screen.width + "x" + Screen.height;
            string fsLabel = Screen.fullScreen ? Localization.Self.Get("Menu_Options_Fullscreen") : Localization.Self.Get("Menu_Options_Windowed");
            // Writing the same value to both fields means back() detects a change only after the
            // fullscreen button toggles fullScreenStatus.
            this.startingFullScreenStatus = this.fullScreenStatus = Screen.fullScreen;
            string qualityLabel = QualitySettings.names[QualitySettings.GetQualityLevel()];

            // The first handler of each button serves the click and the second and third serve
            // left and right input; the IDs set here are the names redrawMenu looks the buttons up
            // by.
            List<MenuButton> buttons = new List<MenuButton>();
            buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Options_Difficulty") + " " + Localization.Self.Get(this.actualDifficultyName), hDifficultyCallbackRight, hDifficultyCallbackLeft, hDifficultyCallbackRight ).setID("Difficulty"));
            buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Options_Screen")+" " + resLabel, hResCallbackRight, hResCallbackLeft, hResCallbackRight).setID("Resolution"));
            buttons.Add(MenuButton.create(fsLabel, hFullscreenCallback, hFullscreenCallback, hFullscreenCallback).setID("Fullscreen"));
            buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Options_Quality") + " " + qualityLabel, hQualityCallbackRight, hQualityCallbackLeft, hQualityCallbackRight).setID("Quality"));
            buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Options_Music") + " " + volumeLabels[this.musicVolume], hMusicCallBackRight, hMusicCallBackLeft, hMusicCallBackRight).setID("Music"));
            buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Options_Sfx") + " " + volumeLabels[this.sfxVolume], hSfxCallBackRight, hSfxCallBackLeft, hSfxCallBackRight).setID("Sfx"));
            buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Options_Language") + " " + GameOptions.Self.getLanguage(), hLanguageCallbackRight, hLanguageCallbackLeft, hLanguageCallbackRight).setID("Language"));
            // Back has only a click handler and runs the same back() as the Back input in Update.
            buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Back"), hBackNEWGUI).setID("Back"));

            this.menu = EvilGuiDefaultMenu.Create(Localization.Self.Get("Menu_Options"), buttons);

        }

        /// <summary>
        /// Destroys menu
        /// </summary> 
        public override void Destroy()
        {
            this.menu.Destroy();
        }
            
        /// <summary>
        /// Back function
        /// </summary> 
        public override void Update()
        {
            base.Update();

            // If Back or Escape arrives while the apply modal is open, back() reaches
            // CreateApplyModal again, which then closes the modal and resumes the game.
            if (InputProfileManager.Self.getButtonDown("Back") || Input.GetKeyDown(KeyCode.Escape))
            {
                back();
            }            
        }
        
        /// <summary>
        /// Call function that save options and change to main menu
        /// </summary>
        public void back()
        {
            //don't ask if it's the same res and window
            if(this.startingRes != this.selectedResolution  || this.startingFullScreenStatus != this.fullScreenStatus)
            {
                // Only a changed resolution or window mode needs confirmation; quality, volume,
                // difficulty and language are saved without asking.
                CreateApplyModal();
            }
            else
            {
                // Nothing screen-related is pending, so the options are saved and the screen
                // closed directly.
                this.selectedResolution = this.startingRes;
                this.saveAndClose();
            }
        }
        
        /// <summary>
        /// Saves values in options file
        /// </summary>
        public void saveAndClose()
        {   
            // Quality is applied at once on save, while resolution is applied only through the
            // modal's yes path. The list index is turned back into its QualitySettings index.
            int qualityLevel = System.Array.IndexOf(QualitySettings.names, selectedQualityName());
            OptionsManager.setQualityLevel(qualityLevel);
            //default resolution
            if (this.selectedResolution == -1)
            {
                // For example, a starting index of -1 with no resolution button pressed is saved
                // as the first listed resolution, so the list index below is never negative.
                this.selectedResolution = 0;
            }
            //not count resolution
            if (this.availableResolutions.Count < 1)
            {
                // With no listed resolutions, the current screen resolution is stored instead.
                OptionsManager.saveOptions(Screen.currentResolution, this.fullScreenStatus, qualityLevel, this.musicVolume, this.sfxVolume);
            }
            else
            {
                OptionsManager.saveOptions(this.availableResolutions[this.selectedResolution], this.fullScreenStatus, qualityLevel, this.musicVolume, this.sfxVolume);
            }
            // Switches to the main menu logic state, which takes over from this options view.
            this.logic.Change(new JaltatoRetroLogicState_MainMenu(JaltatoRetroGame.current.logic));
        }
        
        /// <summary>
        /// The quality picked in the list, or the one running now when none is picked.
        /// </summary>
        private string selectedQualityName()
        {
            // For example, with selectedQuality 2 and four entries this returns
            // availableQuality[2]; with -1 or an index at or past Count it returns the name of the
            // level running now.
            return (this.selectedQuality >= 0 && this.selectedQuality < this.availableQuality.Count) ? this.availableQuality[this.selectedQuality] : QualitySettings.names[QualitySettings.GetQualityLevel()];
        }

        /// <summary>
        /// Updates menu labels
        /// </summary> 
        public void redrawMenu()
        {
            // Falls back to the live screen size when the selection is -1 or outside the list, as
            // it is with an empty list.
            string resLabel = (this.selectedResolution >= 0 && this.selectedResolution < this.availableResolutions.Count) ? this.availableResolutions[this.selectedResolution].width + "x" + this.availableResolutions[this.selectedResolution].height : Screen.width + "x" + Screen.height;
            string fsLabel = this.fullScreenStatus ? Localization.Self.Get("Menu_Options_Fullscreen") : Localization.Self.Get("Menu_Options_Windowed");
            // The live screen window mode refreshes only the starting status, so a pending
            // toggle survives the language callbacks that call this.
            this.startingFullScreenStatus = Screen.fullScreen;
            string qualityLabel = selectedQualityName();
            // button menu
            EvilGui.instance().getComponent<EvilGuiButton>("Difficulty").labelScript.setText(Localization.Self.Get("Menu_Options_Difficulty") + " " + Localization.Self.Get(this.actualDifficultyName));
            EvilGui.instance().getComponent<EvilGuiButton>("Resolution").labelScript.setText(Localization.Self.Get("Menu_Options_Screen") + " " + resLabel);
            EvilGui.instance().getComponent<EvilGuiButton>("Fullscreen").labelScript.setText(fsLabel);
            EvilGui.instance().getComponent<EvilGuiButton>("Quality").labelScript.setText(Localization.Self.Get("Menu_Options_Quality") + " " + qualityLabel);                   
            EvilGui.instance().getComponent<EvilGuiButton>("Music").labelScript.setText(Localization.Self.Get("Menu_Options_Music") + " " + this.volumeLabels[this.musicVolume]);
            EvilGui.instance().getComponent<EvilGuiButton>("Sfx").labelScript.setText(Localization.Self.Get("Menu_Options_Sfx") + " " +     this.volumeLabels[this.sfxVolume]);
            EvilGui.instance().getComponent<EvilGuiButton>("Language").labelScript.setText(Localization.Self.Get("Menu_Options_Language") + " " + GameOptions.Self.getLanguage());
            EvilGui.instance().getComponent<EvilGuiButton>("Back").labelScript.setText(Localization.Self.Get("Menu_Back"));
        }
        
        #endregion

        //////////////////// difficulty cb
        #region callbacks
        public void hDifficultyCallbackRight(Vector3 coords, EvilGuiComponent cmp)
        {
            // Difficulty is written straight to OptionsManager and wraps from the last defined
            // level back to 0.
            OptionsManager.difficulty++;
            if (OptionsManager.difficulty >= JaltatoRetroDef.Self.Config.DifficultyLevelsDefs.Length)
            {
                OptionsManager.difficulty = 0;
            }
            ((EvilGuiButton)cmp).labelScript.setText(Localization.Self.Get("Menu_Options_Difficulty") + " " + Localization.Self.Get(this.actualDifficultyName));
        }
        public void hDifficultyCallbackLeft(Vector3 coords, EvilGuiComponent cmp)
        {
            // Stepping below 0 wraps to the last defined level; with three levels, 0 goes to 2.
            OptionsManager.difficulty--;
            if (OptionsManager.difficulty < 0)
            {
                OptionsManager.difficulty = JaltatoRetroDef.Self.Config.DifficultyLevelsDefs.Length - 1;
            }
            ((EvilGuiButton)cmp).labelScript.setText(Localization.Self.Get("Menu_Options_Difficulty") + " " + Localization.Self.Get(this.actualDifficultyName));
        }
        public string actualDifficultyName
        {
            get
            {
                // OptionsManager.difficulty must stay inside DifficultyLevelsDefs, which both
                // difficulty callbacks ensure by wrapping.
                return JaltatoRetroDef.Self.Config.DifficultyLevelsDefs[OptionsManager.difficulty].Name;
            }
        }

        #endregion

        //////////////////// language cb
        #region callbacks
        public void hLanguageCallbackRight(Vector3 coords, EvilGuiComponent cmp)
        {
            // nextLanguage switches the language first, so redrawMenu relabels every button in the
            // new language before this button receives the returned name.
            string nextLang = GameOptions.Self.nextLanguage();
            redrawMenu();
            ((EvilGuiButton)cmp).labelScript.setText(Localization.Self.Get("Menu_Options_Language") + " " + nextLang);

        }
        public void hLanguageCallbackLeft(Vector3 coords, EvilGuiComponent cmp)
        {
            // Same order as the right callback, moving to the previous language.
            string nextLang = GameOptions.Self.prevLanguage();
            redrawMenu();
            ((EvilGuiButton)cmp).labelScript.setText(Localization.Self.Get("Menu_Options_Language") + " " + nextLang);

        }
        #endregion

        //////////////////// save btn cb
        #region callbacks
        public void hBackNEWGUI(Vector3 coords, EvilGuiComponent cmp)
        {
            back();
        }   
        #endregion

        //////////////////// music volume cb
        #region callbacks
        public void hMusicCallBackRight(Vector3 coords, EvilGuiComponent cmp)
        {
            // Steps wrap from 10 back to 0, so pressing right at full volume gives mute.
            this.musicVolume++;
            if (this.musicVolume > 10)
            {
                this.musicVolume = 0;
            }
            ((EvilGuiButton)cmp).labelScript.setText(Localization.Self.Get("Menu_Options_Music") + " " + this.volumeLabels[this.musicVolume]);
            // The step divided by 10f is applied at once, so step 7 plays at 0.7; the step itself
            // is stored only on save.
            JaltatoRetroAudio.Self.setMusicVolume(this.musicVolume / 10f);
        }
        public void hMusicCallBackLeft(Vector3 coords, EvilGuiComponent cmp)
        {
            this.musicVolume--;
            if (this.musicVolume < 0)
            {
                // Pressing left at mute wraps to 10, full volume.
                this.musicVolume = 10;
            }
            ((EvilGuiButton)cmp).labelScript.setText(Localization.Self.Get("Menu_Options_Music") + " " + this.volumeLabels[this.musicVolume]);
            JaltatoRetroAudio.Self.setMusicVolume(this.musicVolume / 10f);
        }
        #endregion
        //////////////////// sfx volume cb
        #region callbacks
        public void hSfxCallBackRight(Vector3 coords, EvilGuiComponent cmp)
        {
            // Sfx steps wrap the same way as music, from 10 back to mute.
            this.sfxVolume++;
            if (this.sfxVolume > 10)
            {
                this.sfxVolume = 0;
            }
            ((EvilGuiButton)cmp).labelScript.setText(Localization.Self.Get("Menu_Options_Sfx") + " " + this.volumeLabels[this.sfxVolume]);
            JaltatoRetroAudio.Self.setSfxVolume(this.sfxVolume / 10f);
        }
        public void hSfxCallBackLeft(Vector3 coords, EvilGuiComponent cmp)
        {
            this.sfxVolume--;
            if (this.sfxVolume < 0)
            {
                this.sfxVolume = 10;
            }
            ((EvilGuiButton)cmp).labelScript.setText(Localization.Self.Get("Menu_Options_Sfx") + " " + this.volumeLabels[this.sfxVolume]);
            // The level is applied at once, so step 3 plays at 0.3.
            JaltatoRetroAudio.Self.setSfxVolume(this.sfxVolume / 10f);
        }
        #endregion
        //////////////////// quality cb
        #region callbacks
        public void hQualityCallbackRight(Vector3 coords, EvilGuiComponent cmp)
        {
            this.selectedQuality++;
            //skip index 0
            if (this.selectedQuality >= this.availableQuality.Count)
            {
                // Moving past the last entry wraps to 1, so cycling never reaches index 0; with
                // four entries, 3 goes to 1.
                this.selectedQuality = 1;
            }
            string qualityLabel = Localization.Self.Get("Menu_Options_Quality") + " " + this.availableQuality[this.selectedQuality];
            ((EvilGuiButton)cmp).labelScript.setText(qualityLabel);
        }
        public void hQualityCallbackLeft(Vector3 coords, EvilGuiComponent cmp)
        {
            this.selectedQuality--;
            //skip index 0
            if (this.selectedQuality < 1)
            {
                // Moving left from 1 wraps to the last entry, 3 with four entries, again passing
                // over index 0.
                this.selectedQuality = this.availableQuality.Count - 1;
            }
            string qualityLabel = Localization.Self.Get("Menu_Options_Quality") + " " + this.availableQuality[this.selectedQuality];
            ((EvilGuiButton)cmp).labelScript.setText(qualityLabel);
        }
        #endregion

        //////////////////// fullscreen cb
        #region callbacks
        public void hFullscreenCallback(Vector3 coords, EvilGuiComponent cmp)
        {
            // Only the pending flag and the label change here; the screen mode is applied in
            // hModalYes.
            this.fullScreenStatus = !this.fullScreenStatus;
            string fullScreenLabel = this.fullScreenStatus ? Localization.Self.Get("Menu_Options_Fullscreen") : Localization.Self.Get("Menu_Options_Windowed");
            ((EvilGuiButton)cmp).labelScript.setText(fullScreenLabel);
        }
        #endregion

        //////////////////// resolution cb
        #region callbacks
        public void hResCallbackRight(Vector3 coords, EvilGuiComponent cmp)
        {
            this.selectedResolution++;
            if (this.selectedResolution >= this.availableResolutions.Count)
            {
                // Past the end wraps to 0; with an empty list this leaves 0, which fails the check
                // below, so no label is set.
                this.selectedResolution = 0;
            }
            if (this.selectedResolution < this.availableResolutions.Count)
            {
                string resLabel = "" + Localization.Self.Get("Menu_Options_Screen") + " " + this.availableResolutions[this.selectedResolution].width + "x" + this.availableResolutions[this.selectedResolution].height;
                ((EvilGuiButton)cmp).labelScript.setText(resLabel);
            }
        }
        public void hResCallbackLeft(Vector3 coords, EvilGuiComponent cmp)
        {
            this.selectedResolution--;
            // With an empty list this gives -1, and the label update is then skipped.
            if (this.selectedResolution < 0)
            {
                this.selectedResolution = this.availableResolutions.Count - 1;
            }
            if (this.selectedResolution >= 0)
            {
                string resLabel = "" + Localization.Self.Get("Menu_Options_Screen") + " " + this.availableResolutions[this.selectedResolution].width + "x" + this.availableResolutions[this.selectedResolution].height;
                ((EvilGuiButton)cmp).labelScript.setText(resLabel);
            }
        }
        #endregion


        /// <summary>
        /// Toggles the apply dialog. A second call closes an open dialog and resumes the game; with
        /// no dialog open but the game already paused it does nothing. Otherwise it plays a sound,
        /// clears accessibility entries, calls Pause_Resume from the unpaused state and opens the
        /// dialog with its yes and no handlers.
        /// </summary>
        protected void CreateApplyModal()
        {
            if (this._applyModal != null)
            {
                this._applyModal.Destroy();
                this._applyModal = null;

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
            this._applyModal = new ModalDialogueBox2NEWGUI(Localization.Self.Get("Modal_Resolution_msg"), Localization.Self.Get("Modal_Resolution_yes"), Localization.Self.Get("Modal_Resolution_no"));
            // Yes applies the new screen settings and no restores the starting ones; both handlers
            // end in saveAndClose.
            this._applyModal.opt1Button.registerDelegate("onMouseUp", this.hModalYes);
            this._applyModal.opt2Button.registerDelegate("onMouseUp", this.hModalNo);
        }
        
        public void hModalYes(Vector3 coords, EvilGuiComponent cmp)
        {
            this.menu.Destroy();
            this._applyModal.Destroy();
            // Falls back to the current screen resolution when the selection is -1 or outside the
            // list.
            Resolution selectedRes = (this.selectedResolution >= 0 && this.selectedResolution < this.availableResolutions.Count) ? this.availableResolutions[this.selectedResolution] : Screen.currentResolution;
            OptionsManager.setResolution(selectedRes.width, selectedRes.height, this.fullScreenStatus);
            // Saving and resuming wait for this easing from 5 to 0 to complete; its progress
            // callback is empty, so the easing only delays them.
            Easing scrlMovEase = Easing.easeFloat(5, 0, 2, EasingType.Linear).setOnEasingComplete(delegate()
            {
                this.saveAndClose();
                // Resume runs after saveAndClose has already switched the logic state to the main
                // menu.
                JaltatoRetroGame.current.Resume();
            }).setOnEasingProgressFloat(delegate(Easing es, float val)
            {

            });
        }
        public void hModalNo(Vector3 coords, EvilGuiComponent cmp)
        {
            this._applyModal.Destroy();
            // Dropping the choice restores both the resolution and the window mode, so
            // saveAndClose stores the mode the screen keeps.
            this.selectedResolution = this.startingRes;
            this.fullScreenStatus = this.startingFullScreenStatus;
            this.saveAndClose();
            JaltatoRetroGame.current.Resume();
        }
    }
}
