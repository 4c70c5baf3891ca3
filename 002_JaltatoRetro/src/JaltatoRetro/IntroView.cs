/*
 * Plays a sequence of steps defined by an IntroDef, one step at a time. Creation clears the event
 * manager, optionally loads a level background and shows the first step, and the owner then calls
 * Update every frame. Each step is a nested IntroStepView subclass chosen by its Mode string. It
 * counts its own time and sets ended, after which the next step replaces it. After the last step,
 * OnEnd fires and Destroy resets the static current and active. Each step view owns GUI entries
 * under a name prefix, plus easings that remove that GUI when they finish or are removed.
 */
using UnityEngine;
using System.Collections.Generic;
using telvaTro.Accessibiliy;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class IntroView
	{
		public delegate void IntroViewEvent();

		public static bool active = false;

		public event IntroViewEvent OnEnd;
		public IntroDef def;
		protected IntroStepView _currentStepView;
        protected GameObject _background;


		/// <summary>
		/// Every step view created is appended here and kept after it ends, so DestroyAll can tear
		/// all of them down.
		/// </summary>
		protected List<IntroStepView> steps;
		/// <summary>
		/// Starts at -1 so that the first NextStep shows step 0.
		/// </summary>
		protected int _currentStep = -1;
        public static IntroView current = null;
        
		public static IntroView CreateFromFile (string fileName)
		{
			IntroDef def = JaltatoRetroDef.Self.GetIntroDef(fileName);
			return CreateFromDef(def);
		}

		public static IntroView CreateFromDef (IntroDef def)
		{
			IntroView iv = new IntroView();
			iv.def = def;
			iv.Initialize();
            current = iv;
			active = true;
			return iv;
		}
		
		public void Initialize ()
		{
			EventManager em = ((EventManager)ApplicationManager.Services.Get<IEventManager>());
			em.Clear();

			steps = new List<IntroStepView>();
			
			if (!string.IsNullOrEmpty(def.LevelPrefab))
			{
                _background = ResourcesManager.Self.LoadViewLevelPreafab(def.LevelPrefab);
			}


            // Showing step 0 here makes the view live as soon as creation returns. With zero
            // steps, NextStep reaches the end at once, inside CreateFromDef, before any caller can
            // attach to OnEnd.
            NextStep();
		}

        public void Update()
		{
            if (_currentStepView != null)
            {
                _currentStepView.Update();
                // The step's own Update may set ended, and the next step is then created in the
                // same frame.
                if (_currentStepView.ended)
                {
                    NextStep();
                }
            }
		}
		
		public void Destroy ()
		{
            DestroyGUI();
            // The if has no braces, so it governs only the foreach. Removing the current step's
            // easings fires their removed callbacks, which call DestroyDo for FadeIn and Big and
            // tear down the previous step for FadeOut.
            if(_currentStepView != null)
            foreach (Easing e in _currentStepView.easings)
            {
                EasingManager.removeEasing(e);
            }
          
            
            // Only the current step's easings are removed here. Earlier steps keep theirs until
            // those finish.
            current = null;
            active = false;
		}


        public void DestroyAll()
        {

            foreach (IntroStepView isv in steps)
            {
                if (isv != null)
                {
                    // DestroyDo also resumes the game for each step whose definition sets Resume.
                    isv.DestroyDo();                    
                }
            }
           
            EvilGui.instance().destroyGui("introStep");
            EvilGui.instance().destroyGui("IntroFadeIn");
            EvilGui.instance().destroyGui("IntroBig");

            Destroy();
        }

        protected void NextStep()
        {
            _currentStep++;
            // Example: with three steps, the calls show indices 0, 1 and 2. The fourth call
            // reaches 3, raises OnEnd and destroys the view.
            if (_currentStep >= def.steps.Length)
            {
                if (OnEnd != null)
				{
					// OnEnd handlers run before Destroy, so the current step view still exists
					// while they run.
					OnEnd();
				}
                Destroy();
            }
            else
            {
                CreateGUI(def.steps[_currentStep]);
            }
        }

        public void CreateGUI(IntroStep introStep)
        {
            // The previous view's Destroy runs first. FadeIn and Big override it to do nothing, so
            // their GUI stays until their own easing ends, and a following FadeOut can cover it.
            DestroyGUI();


            // A Mode that matches no case leaves _currentStepView unchanged, and that same view is
            // added to steps again.
            switch (introStep.Mode)
            {
                case "FadeIn":
                    _currentStepView = new IntroStepView_FadeIn(introStep);
                    break;
                case "TextBig":
                    _currentStepView = new IntroStepView_Big(introStep);
                    break;
                case "TextSmall":
                    _currentStepView = new IntroStepView_Small(introStep);
                    break;
                case "SplashBar":
                    _currentStepView = new IntroStepView_Splash(introStep);
                    break;
                case "FadeOut":
                    // FadeOut receives the previous view so that its easing can call that view's
                    // DestroyDo once the screen has turned black.
                    _currentStepView = new IntroStepView_FadeOut(introStep, _currentStepView);
                    break;
                case "Pause":
                    _currentStepView = new IntroStepView_Pause(introStep);
                    break;
            }
           
            steps.Add(_currentStepView);

        }

        protected void DestroyGUI()
        {
            if (_currentStepView != null)
            {
                _currentStepView.Destroy();
            }
        }

        public class IntroStepView
        {
            /// <summary>
            /// GUI root name given to EvilGui. DestroyDo removes everything created under this name
            /// in one call.
            /// </summary>
            protected string _guiName = "introStep";
            
            
            /// <summary>
            /// Easings started by the step. IntroView.Destroy removes those of the current step
            /// from EasingManager.
            /// </summary>
            public List<Easing> easings = new List<Easing>();

            protected IntroStep _introStepDef;
			/// <summary>
			/// Seconds since the step started, advanced by Update.
			/// </summary>
			protected float _stepTime;
            public bool ended;

            /// <summary>
            /// FadeIn and FadeOut override Initialize without calling this, so they do not pause
            /// here. They pause on their first Update instead.
            /// </summary>
            public virtual void Initialize()
            {                
                PauseGame();

            }

            protected void PauseGame() 
            {
                if (_introStepDef.Pause)
                {
                    JaltatoRetroGame.current.Pause();
                }
            }

            public virtual void Update()
            {
				_stepTime += Time.deltaTime;
                // The skip test short-circuits, so canISkip runs only when skipping is allowed and
                // the OK key or left mouse button was pressed this frame. Otherwise the step ends
                // once its time passes Duration.
                if ((_introStepDef.UserCanSkip && ( AccessibilityManager.currentKeyb.OnSpecialOK() || Input.GetMouseButtonDown(0)) && canISkip()) || _stepTime > _introStepDef.Duration)
                {
                    end();
                }
            }

            public virtual bool canISkip()
            {
                return true;
            }

            public virtual void end()
            {
                ended = true;
            }

            public virtual void Destroy()
            {
               
                DestroyDo();
            }

            /// <summary>
            /// Public so that IntroView.DestroyAll and a following FadeOut step can tear down a
            /// view whose Destroy does nothing.
            /// </summary>
            public void DestroyDo() 
            {
                // Resume is applied at teardown, so a step can resume a game that an earlier step
                // paused.
                if (_introStepDef.Resume)
                {
                    JaltatoRetroGame.current.Resume();
                }
                EvilGui.instance().destroyGui(_guiName);
            }
        }


        /// <summary>
        /// Creates no GUI. It pauses through the base Initialize and once more on its first Update,
        /// then waits out Duration or a skip.
        /// </summary>
        public class IntroStepView_Pause : IntroStepView
        {
            protected bool _gamePaused = false;

            public IntroStepView_Pause(IntroStep introStep)
            {
                _introStepDef = introStep;
                Initialize();
            }

            public override void Update()
            {
                base.Update();
                // Runs PauseGame a second time. _gamePaused keeps it from repeating every frame.
                if (!_gamePaused)
                {
                    PauseGame();
                    _gamePaused = true;
                }

            }
        }


        public class IntroStepView_FadeIn : IntroStepView
        {
            protected EvilGuiPanel blackScreen;
            protected EvilGuiLabel text;
            protected bool _gamePaused = false;
            public IntroStepView_FadeIn(IntroStep introStep)
            {
                _introStepDef = introStep;
                Initialize();
            }

            public override void Initialize()
            {
                // Its own root name, so the panel and text outlive the step's empty Destroy and
                // are removed only through DestroyDo.
                _guiName = "IntroFadeIn";
                // The panel reaches a few pixels past every screen edge, so no gap shows around
                // it.
                blackScreen = EvilGuiPanel.create(_guiName + ".blackScreen", -4, -20, Screen.width+8, Screen.height+20);
                blackScreen.setSkin("IntroFadeIn");
                blackScreen.setColor(new Color(0,0,0,1));
                blackScreen.zorder = 1000;
				if (!string.IsNullOrEmpty(_introStepDef.Text))
				{					
					text = EvilGuiLabel.create(_guiName + ".text", Localization.Self.Get(_introStepDef.Text), 64, 64, null, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Left);
					text.setSkin("IntroText");
					// The text starts fully transparent, and the easing fades it in.
					text.setColor(new Color(1,1,1,0));
					text.zorder = blackScreen.zorder + 1;
				}

                // The eased value runs from 0 to Duration+ExtraTime. Example with Duration 4 and
                // ExtraTime 1: the text fades in while the value goes from 1 to 2, and between 4
                // and 5 the black panel goes from alpha 1 to 0, with the text 0.5 lower. The step
                // itself ends at Duration, and the easing keeps going after that.
                easings.Add(Easing.easeFloat(0, _introStepDef.Duration + (_introStepDef.ExtraTime), _introStepDef.Duration + 2, EasingType.InOutQuintic).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        if (val > 1  && text != null)
                        {

                            text.setColor(new Color(1, 1, 1, Mathf.Clamp(val - 1f, 0f, 1f)));
                        }
                        // t2 marks the start of the last unit of the eased range. Past it, both
                        // alpha values fall linearly with val.
                        float t2 = (_introStepDef.Duration + (_introStepDef.ExtraTime) - 1f);
                        if (val > t2)
                        {
                            
                            // Example: val 4.5 with t2 4 gives alpha 0.5 for the panel and 0 for
                            // the text.
                            float valueAlpha = 1f-((val-t2));
                            if (blackScreen != null)
                            {
                                blackScreen.setColor(new Color(0, 0, 0, valueAlpha));
                            }
                            if (text != null)
                            {
                                text.setColor(new Color(1, 1, 1, valueAlpha-0.5f));
                            }
                        }

                    }
                )
                    .setOnEasingComplete(() =>
                    {
                        // Completion and removal both tear down the GUI, so the fade's elements go
                        // whether the easing finishes or IntroView.Destroy removes it early.
                        DestroyDo();
                    })
                    .setOnEasingremoved((es) =>
                    {
                        DestroyDo();
                    }
                ));

            }

			public override void Update()
			{
				base.Update();
				if (!_gamePaused)
				{
					PauseGame();
					_gamePaused = true;
				}
				
			}

            /// <summary>
            /// Left empty so that the fade keeps playing after IntroView moves on to the next step.
            /// The easing's callbacks remove the GUI instead.
            /// </summary>
            public override void Destroy()
            {

                
            }
        }

        public class IntroStepView_FadeOut : IntroStepView
        {
            protected EvilGuiPanel blackScreen;
            protected bool _gamePaused = false;
            /// <summary>
            /// The step shown before this one. Its GUI stays under the darkening panel until this
            /// fade finishes.
            /// </summary>
            protected IntroStepView preIntroStep;

            public IntroStepView_FadeOut(IntroStep introStep, IntroStepView preGui)
            {
                _introStepDef = introStep;
                preIntroStep = preGui;
                Initialize();
            }

            public override void Initialize()
            {
                // FadeOut keeps the base Destroy, so its black panel is removed through DestroyDo
                // when the next step is created.
                _guiName = "FadeOut";
                blackScreen = EvilGuiPanel.create(_guiName + ".blackScreen", -4, -20, Screen.width + 8, Screen.height + 20);
                blackScreen.setSkin("IntroFadeOut");
                blackScreen.setColor(new Color(0, 0, 0, 0));
                blackScreen.Update();
                blackScreen.zorder = 1000;
                // Alpha eases from 0 to 1. On completion or removal, the previous step's GUI is
                // cleared, leaving only this black panel.
                easings.Add(Easing.easeFloat(0, 1, _introStepDef.Duration/1.5f, EasingType.InOutQuintic).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        if (blackScreen != null)
                        {
                            blackScreen.setColor(new Color(0, 0, 0, val));
                        }

                    }
                )
                    .setOnEasingremoved((es) =>
                    {
                        if (preIntroStep != null)
                        {
                            preIntroStep.DestroyDo();
                        }
                    }).setOnEasingComplete(() =>
                    {
                        if (preIntroStep != null)
                        {
                            preIntroStep.DestroyDo();
                        }
                    }
                ));
            }
            

            public override void Update()
            {
                base.Update();
                if (!_gamePaused)
                {
                    PauseGame();
                    _gamePaused = true;
                }

            }
        }

        public class IntroStepView_Big : IntroStepView
        {
            protected EvilGuiImage bottomTextPanel;
            protected EvilGuiLabel bottomText;
            protected EvilGuiLabel bottomTitle;
            protected EvilGuiImage topImage;
            protected EvilGuiPanel frame;
             
            public IntroStepView_Big(IntroStep introStep)
            {
                _introStepDef = introStep;
                Initialize();
            }

            public override void Initialize()
            {
                _guiName = "IntroBig";
                // Called after the name is set. It pauses the game when the step definition asks
                // for that.
                base.Initialize();


                
				int padding = 16;
				// Vertical offset that centres a 720-pixel layout. A 1080-pixel-high screen gives
				// 180, so the panel sits at y = 16+180 = 196. Below 720 the offset turns negative.
				int pbottom = (Screen.height-720)/2;
				Texture2D bal = ResourcesManager.Self.LoadGUITexture("level_description_bg");
                {
					int pwidth = bal.width;
					int pheight = bal.height;
					int pl = 0;
					
					int py = padding+pbottom;
                    
					// The panel takes the texture's own size and is bottom-centred. The title and
					// text below are placed inside it at fixed offsets.
					bottomTextPanel = EvilGuiImage.create(_guiName + ".bottomPanel", bal, pl, py, pwidth, pheight, null, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Middle);
                    bottomTextPanel.setSkin("IntroBottomPanel");

                    if (!string.IsNullOrEmpty(_introStepDef.Title))
                    {
						
						bottomTitle = EvilGuiLabel.create(_guiName + ".bottomTitle", Localization.Self.Get(_introStepDef.Title), 32, 12, bottomTextPanel, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);											
                        bottomTitle.setSkin("IntroText");
						bottomTitle.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);	
						bottomTitle.setColor(Color.white);
                    }

					
                    if (!string.IsNullOrEmpty(_introStepDef.Text))
                    {
						
						bottomText = EvilGuiLabel.create(_guiName + ".bottomText", Localization.Self.Get(_introStepDef.Text), 32, 48 , bottomTextPanel, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
                        bottomText.setSkin("IntroBottomPanelText");
                    }
                }
				if (!string.IsNullOrEmpty(_introStepDef.Image))
				{
					Texture2D tal = ResourcesManager.Self.LoadGenericTexture(_introStepDef.Image);
					
					// If the texture cannot be loaded, the top image is simply skipped.
					if (tal != null)
					{
						int tl = 0;
						int ty = padding+pbottom;
						
						topImage = EvilGuiImage.create(_guiName + ".topImage", tal, tl, ty, tal.width, tal.height, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
						
					}
				}
                // This easing only times the teardown. After Duration+ExtraTime, or when removed,
                // it calls DestroyDo to clear the IntroBig GUI.
                easings.Add(Easing.easeFloat(0, 1, _introStepDef.Duration + (_introStepDef.ExtraTime), EasingType.InOutQuintic)
                    .setOnEasingComplete(() =>
                    {
                        DestroyDo();
                    }).setOnEasingremoved((es) =>
                    {
                        DestroyDo();
                    }
                ));

            }

            /// <summary>
            /// Empty for the same reason as in FadeIn: the easing removes the GUI, so it can stay
            /// visible under a following FadeOut.
            /// </summary>
            public override void Destroy()
            {
                
            }
        }

        public class IntroStepView_Small : IntroStepView
        {
            protected int _myInstanceCount;
            TextTypingFxNEWGUIScript script;
            
            protected DialoguePanel dpanel;
            
            public IntroStepView_Small(IntroStep introStep)
            {
                _introStepDef = introStep;
                Initialize();
            }

            public override void Initialize()
            {
                base.Initialize();
                // Random suffix for this panel's GUI names, so a panel still fading out and the
                // next step's panel do not share component names.
                _myInstanceCount = Random.Range(100000000, 999999999);

				int width = (Screen.width/3) * 2;
				// Screen width relative to 1920, rounded to one decimal. For example, 1280 gives
				// 0.7 and 1920 gives 1.0.
				float scale = Mathf.Round(((float)Screen.width/(float)1920f) * 10f)/10f;
				dpanel = DialoguePanel.create(_guiName+".dialogue"+_myInstanceCount, 
					ResourcesManager.Self.LoadGenericTexture(_introStepDef.Image), 
					Localization.Self.Get(_introStepDef.Title),
					Localization.Self.Get(_introStepDef.Text),
					0, 0, width, 156, scale, _introStepDef.ImageSide, null, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Middle);
                dpanel.drawComponent(true);
                string skipText = Localization.Self.Get("Enter_To_Skip");
                if (GameOptions.Self.controllerConnected())
                {
                    skipText = Localization.Self.Get("Controller_To_Skip");
                }

				EvilGuiLabel skip= EvilGuiLabel.create(_guiName +".skip"+_myInstanceCount, skipText, 24, 10, dpanel);
				skip.setSkin("SkipLabel");
				skip.setAlignment( EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Right);
                script = dpanel.text.gameObject.AddComponent<TextTypingFxNEWGUIScript>();
                // Restarts the typing effect with the localized text, so the label reveals the
                // text over time.
                script.restart(Localization.Self.Get(_introStepDef.Text));

            }

            /// <summary>
            /// Example: a first press while the text is still typing returns false but completes
            /// the text. The next press finds it complete and lets the step end.
            /// </summary>
            public override bool canISkip()
            {
                bool canI = script.isComplete();
                script.complete();
                return canI;
            }

            /// <summary>
            /// Does not call DestroyDo. After the fade-out, it resumes the game if Resume is set
            /// and removes only this instance's panel and skip label by their suffix.
            /// </summary>
            public override void Destroy()
            {
                dpanel.fadeOut().setOnEasingComplete(() =>
                {
                    if (_introStepDef.Resume)
                    {
                        JaltatoRetroGame.current.Resume();
                    }

                    EvilGui.instance().destroyGuiComponent(_guiName, "dialogue" + _myInstanceCount);
                    EvilGui.instance().destroyGuiComponent(_guiName, "skip" + _myInstanceCount);
                });
            }
        }



        public class IntroStepView_Splash : IntroStepView
        {
            protected EvilGuiPanel blackScreen;
            protected EvilGuiLabel text;
            protected EvilGuiLabel title;
			protected Color blackScreenColor;
			/// <summary>
			/// Half-transparent black. The panel also starts at this alpha.
			/// </summary>
			protected Color blackScreenColorTarget = new Color(0,0,0,0.5f);
			/// <summary>
			/// Text and title start at alpha 0 and are faded in by Update.
			/// </summary>
			protected Color textColor = new Color(1,0.3f,0,0);
			protected Color titleColor = new Color(1,1,1,0);
			
            public IntroStepView_Splash(IntroStep introStep)
            {
                _introStepDef = introStep;
                Initialize();
            }

            public override void Initialize()
            {
                base.Initialize();
                blackScreenColor = blackScreenColorTarget;
                // Starts one screen width to the left, 128 pixels high and vertically centred,
                // then slides in.
                blackScreen = EvilGuiPanel.create(_guiName + ".splashBlackScreen", -Screen.width, 0, Screen.width + 8, 128, null, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);
                blackScreen.setSkin("IntroFadeIn");
                blackScreen.setColor(blackScreenColor);
                
				if (!string.IsNullOrEmpty(_introStepDef.Text))
				{					
					text = EvilGuiLabel.create(_guiName + ".splashText", Localization.Self.Get(_introStepDef.Text), 0, 15, null, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
					text.setSkin("SplashText");
					
					text.setColor(textColor);
					text.zorder = blackScreen.zorder + 1;
				}
                if (!string.IsNullOrEmpty(_introStepDef.Title))
                {
					title = EvilGuiLabel.create(_guiName + ".splashTitle", Localization.Self.Get(_introStepDef.Title), 0, -15, null, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
                    title.setSkin("SplashTitle");
                   
                    title.setColor(titleColor);
                    title.zorder = blackScreen.zorder + 1;
                }
                // Slides the panel from x = -Screen.width to 0. Text and title ease to 0 from
                // their own x in the same way.
                easings.Add(Easing.easeFloat(blackScreen.x, 0, 1, EasingType.OutCubic).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        if (blackScreen != null)
                        {
                            blackScreen.x = (int)val;
                        }
                    }
                ));
                if (text != null)
                {
                    easings.Add(Easing.easeFloat(text.x, 0, 1, EasingType.OutCubic).setOnEasingProgressFloat(
                        delegate(Easing es, float val)
                        {
                            text.x = (int)val;
                        }
                    ));
                }
                if (title != null)
                {
                    easings.Add(Easing.easeFloat(title.x, 0, 1, EasingType.OutCubic).setOnEasingProgressFloat(
                        delegate(Easing es, float val)
                        {
                            title.x = (int)val;
                        }
                    ));
                }
            }


            public override void Update()
            {
                // Example with Duration 3: in the first second, text and title fade in at one unit
                // of alpha per second. They hold until 2 s, then all three fade out until the step
                // ends just after 3 s. base.Update runs last, so _stepTime here is from the
                // previous frame.
                if (_stepTime > _introStepDef.Duration - 1f)
                {
                    blackScreenColor.a -= Time.deltaTime;
                    textColor.a -= Time.deltaTime;
                    titleColor.a -= Time.deltaTime;
                    blackScreen.setColor(blackScreenColor);
                    
                    if (text != null)
                    {
                        text.setColor(textColor);                        
                    }
                    if (title != null)
                    {

                        title.setColor(titleColor);
                    }

                }
                else if (titleColor.a < 1)
                {
					// The panel already starts at its target alpha, so it only rises if it has
					// dropped below that target.
					if (blackScreenColor.a < blackScreenColorTarget.a)
					{
                   		blackScreenColor.a += Time.deltaTime;
					}
                    textColor.a += Time.deltaTime;
                    titleColor.a += Time.deltaTime;
                    blackScreen.setColor(blackScreenColor);

                    if (text != null)
                    {
                        text.setColor(textColor);
                    }
                    if (title != null)
                    {

                        title.setColor(titleColor);
                    }
                }
                base.Update();
            }
        }
    }
}
