/*
 * Plays the end-game sequence. A named overlay fades from black over 6 s, then credit strings
 * cycle through one label: fade in 0.8 s, hold 2.5 s, fade out 0.8 s, pause 1.5 s. Four methods
 * chain each other through completion callbacks, and all of these easings belong to the
 * "EndScreen" group, which Destroy removes. A dialogue panel stays for 40 s and then fades.
 * Separately, an 85 s timer calls GoToNextState, which fades the overlay back to black and
 * switches to the score-sending logic state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
  public class JaltatoRetroViewState_EndGame : JaltatoRetroViewState
    {
        protected float _time; 

        protected int titleSpacing = 110;
        protected int sectionSpacing = 48;
        
        protected int ypos;
        
        protected EvilGuiPanel pnBase;
        
        private EvilGuiPanel pnBg;
        private int pnWidth;
        
        /// <summary>
        /// Shown in list order; creditpos is the index of the next string.
        /// </summary>
        private List <string> credits;
        private int creditpos;
        
        private EvilGuiLabel creditsLabel;
        
        public JaltatoRetroViewState_EndGame(JaltatoRetroView parentGameView)
            :base (parentGameView)
        {
        }
        
        /// <summary>
        /// Ends the chain once creditpos reaches Count. Each entry takes 0.8 + 2.5 + 0.8 + 1.5 =
        /// 5.6 s, so the 15 entries run 84 s after the chain starts.
        /// </summary>
        public void easeCredit()
        {
          if (creditpos >= credits.Count)
          {
            return;
          }
          
          creditsLabel.setText(credits[creditpos]);
          creditpos++;
          
          Easing.easeFloat(0, 1, 0.8f, EasingType.InOutQuintic, "EndScreen").setOnEasingProgressFloat(
            delegate (Easing es, float val)
            {
              creditsLabel.setColor(new Color(1,1,1, val));
            }
          ).setOnEasingComplete(
            delegate ()
            {
              waitCredits();
            }
          );
          
        }
        
        public void waitCredits()
        {
            // No progress handler, so this easing acts only as a 2.5 s timer.
            Easing.easeFloat(0, 1, 2.5f, EasingType.InOutQuintic, "EndScreen").setOnEasingComplete(
              delegate ()
              {
                fadeoutCredits();
              }
            );
        }
        
        public void fadeoutCredits()
        {
            Easing.easeFloat(1, 0, 0.8f, EasingType.InOutQuintic, "EndScreen").setOnEasingProgressFloat(
              delegate (Easing es, float val)
              {
                creditsLabel.setColor(new Color(1,1,1, val));
              }
            ).setOnEasingComplete(
              delegate ()
              {
                wait2Credits();
              }
            );
        }
        
        public void wait2Credits()
        {
            // A 1.5 s pause before the next entry.
            Easing.easeFloat(0, 1, 1.5f, EasingType.InOutQuintic, "EndScreen").setOnEasingComplete(
              delegate ()
              {
                easeCredit();
              }
            );
        }
            
        public override void Initialize()
        {
            base.Initialize();
            
            credits = new List <string>();
            
            ResourcesManager.Self.DestroyViewLevelPrefab();
            
            
            creditsLabel = EvilGuiLabel.create("EndScreen.creditsLabel", string.Empty, 64, 128, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
            creditsLabel.setSkin("EndGameCredits");
            
            // The leading empty entry gives one blank 5.6 s slot before the first text. Entries
            // that start with "\n" show an empty first line.
            credits.Add(string.Empty);
            
            credits.Add("jaltato arcade");
            
            credits.Add("design\npaolo 'rook' bianchi");
            
            credits.Add("\nelena 'mira' rossi");
            
            credits.Add("code\nenrico 'pulse' galli");

            credits.Add("\ntommaso 'vex' ferri");
            
            credits.Add("\nsergio 'kite' rinaldi");

            credits.Add("3d artwork\npaolo 'rook' bianchi");
            
            credits.Add("2d artwork\ndario conti");

            credits.Add("music\nenrico 'pulse' galli");
            
            credits.Add("\nruggero 'echo' greco");
            
            credits.Add("\npietro villa");
            
            credits.Add("public relations\nelena 'mira' rossi");

            credits.Add(string.Empty);
            
            credits.Add("see you space cowboy");
            
            JaltatoRetroAudio.Self.PlayMusic("Outer space pilot");
            
            // Looked up by name; this fade must complete before the credit chain starts.
            EvilGuiPanel outro = EvilGui.instance().getComponent <EvilGuiPanel>("planeOutro");
            
            Easing.easeFloat(1f, 0f, 6f, EasingType.InOutCubic).setOnEasingProgressFloat(delegate (Easing es, float val)
            {
                outro.setColor(new Color(0f, 0f, 0f, val));
            }
            ).setOnEasingComplete(
              delegate ()
              {
                easeCredit();
              }
            );
            
            // A plain 85 s timer outside the "EndScreen" group; it fires no matter where the
            // credit chain is.
            Easing.easeFloat(1f, 0f, 85f, EasingType.InOutCubic).setOnEasingComplete(delegate ()
            {
                GoToNextState();
            });
            
            int panelWidth = 32, panelY = 32, panelHeight = 288;
            
            // Inset 32 px from the left, right and bottom and 288 px tall; on a 1920 px screen it
            // is 1856 px wide.
            EvilGuiPanel bottomTextPanel = EvilGuiPanel.create("EndScreen.bottomPanel", panelWidth, panelY, Screen.width-(panelWidth*2), panelHeight, null, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Left);
            bottomTextPanel.setSkin("IntroBottomPanel");
            
            EvilGuiLabel bottomText = EvilGuiLabel.create("EndScreen.bottomText", Localization.Self.Get("CampaingEnd_Dialogue"), panelWidth, 32, bottomTextPanel, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
            bottomText.setSkin("IntroBottomPanelText");
            bottomText.zorder = bottomTextPanel.zorder +1;
            // Screen width over 1920, rounded to one decimal: 1280 gives 0.667, then 6.67 × 10
            // rounds to 7, so 0.7. A width of 1920 gives 1.0.
            float ratio = Mathf.Round((float)Screen.width/(float)1920 * 10) / 10;
            
            Debug.Log ("Ratio: " + ratio);
            bottomText.setFontScale(ratio);
            
            // After 40 s the panel and its text fade over one second.
            Easing.easeFloat(0f, 1f, 40f, EasingType.Linear).setOnEasingComplete(
            	delegate ()
            	{
            		Easing.easeFloat(1f, 0f, 1f, EasingType.InOutQuintic).setOnEasingProgressFloat(
            			delegate (Easing es, float val)
            			{
            				if (bottomTextPanel == null)
            				{
            					return;
            				}
            				
            				bottomTextPanel.setColor(new Color(1,1,1,val));
            				bottomText.setColor(new Color(1,1,1,val));
            			}
            		);
            	}
            );
        }

        public override void Update()
        {
            base.Update();
        
            _time += Time.deltaTime;
        
            // Input is ignored for the first 6 s, the same time the overlay fade takes.
            if (_time < 6f)
            {
                return;
            }
            
            if (!AccessibilityManager.currentKeyb.OnOk () && !InputProfileManager.Self.getButtonDown("Back") && Input.GetKeyDown (KeyCode.Escape))
            {              
            }
        }
        
        public void hIntroEnd()
        {
        }
        
        /// <summary>
        /// Fades the overlay back to opaque black over 6 s, and only then switches the logic to the
        /// score-sending state.
        /// </summary>
        protected void GoToNextState()
        {
            EvilGuiPanel outro = EvilGui.instance().getComponent <EvilGuiPanel>("planeOutro");
            Easing.easeFloat(0f, 1f, 6f, EasingType.InOutCubic).setOnEasingProgressFloat(delegate (Easing es, float val)
            {
                outro.setColor(new Color(0f, 0f, 0f, val));
            }
            ).setOnEasingComplete(delegate ()
            {
                logic.Change(new JaltatoRetroLogicState_SendScore(JaltatoRetroGame.current.logic));
            });
        }
        
        public override void Destroy()
        {   
            EvilGui.instance().destroyGui(
                "EndScreen");
            // Stops the pending credit easings so their callbacks no longer fire after the label's
            // group is destroyed.
            EasingManager.removeEasingGroup("EndScreen");
            
            base.Destroy();
        }
      
    }
}
