/*
 * Shows every input binding of the current profile with its key name and lets the player relearn
 * all of them in one pass. Initialize subscribes to the learning events of InputProfileManager,
 * calls myInit to choose the device and subtitle, then builds the panel; Destroy removes the
 * "GUIConfig" GUI group and unsubscribes. Pressing L starts a session that asks the manager for
 * the first binding. onLearningPass then shows a prompt for each pass, moves to the next binding
 * when one ends, and saves the profile after the last one. message, closeMessage and
 * deniedKeyMessage animate a splash overlay through the shared blackScreen, text and title fields,
 * while isLearning keeps back navigation and a second session from starting mid-run.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
    public class JaltatoRetroViewState_Controls_Define : JaltatoRetroViewState
    {
        //
        // Data
        //
        protected Color blackScreenColorTarget = new Color (0, 0, 0, 0.9f);
        /// <summary>
        /// Tint given to the splash band when message first creates it.
        /// </summary>
        protected Color blackScreenColor = new Color (0, 0, 0, 0.9f);
        /// <summary>
        /// Alpha starts at 0. It is used for the key-name labels and for the splash text, whose
        /// alpha the message fades then drive.
        /// </summary>
        protected Color textColor = new Color (0.9f, 0.4f, 0, 0);
        protected Color titleColor = new Color (0.9f, 0.9f, 0.9f, 0);
        /// <summary>
        /// Subtitle drawn under the header only when it is not empty. It must be set before
        /// buildInterface runs, which myInit overrides can do.
        /// </summary>
        public string titleString = string.Empty;
        
        //
        // Refs
        //
        private IEvilGuiDefaultMenu menu;
        
        /// <summary>
        /// Assigned in Initialize before myInit runs, so overrides of myInit can already query it.
        /// </summary>
        public InputProfileManager ipfman; 
        public LearnDevice learnDevice;
        /// <summary>
        /// Maps a binding ID to the label that shows its current key name, so rows can be refreshed
        /// in place after learning.
        /// </summary>
        public Dictionary <string, EvilGuiLabel> labels;
        /// <summary>
        /// Set on abort and consumed at the end of Update, after the back check. A back press seen
        /// in that same Update therefore still finds isLearning true and does not leave the screen.
        /// </summary>
        public bool scheduleCloseLearning;
        protected EvilGuiPanel blackScreen;
        /// <summary>
        /// Set only by message, cleared by closeMessage, and also read by deniedKeyMessage's alpha
        /// code.
        /// </summary>
        protected EvilGuiLabel text;
        /// <summary>
        /// First holds the header label from buildInterface. message replaces it with the splash
        /// title and closeMessage nulls it, so deniedKeyMessage slides whichever label is current
        /// and does nothing once it is null.
        /// </summary>
        protected EvilGuiLabel title;
        
        private EvilGuiPanel mainPanel;
        /// <summary>
        /// Position in learningBindings of the binding being learned now.
        /// </summary>
        private int learningKeyIndex;
        /// <summary>
        /// Snapshot of the profile's binding IDs taken when a session starts; the session walks it
        /// in order.
        /// </summary>
        private string[] learningBindings;
        private bool isLearning;
        /// <summary>
        /// True when no deniedKeyMessage animation is running. It is set false at the start and set
        /// back to true only by the completion of the last easing.
        /// </summary>
        public bool dkmDone = true;
        
        //
        // Main methods
        //
        public JaltatoRetroViewState_Controls_Define(JaltatoRetroView parentGameView)
            :base (parentGameView)
        {
        }
        
        /// <summary>
        /// Hook that runs inside Initialize after ipfman is assigned and before buildInterface. It
        /// must set learnDevice, which picks the header text and the key names. The base version
        /// picks the keyboard.
        /// </summary>
        public virtual void myInit()
        {
          learnDevice = LearnDevice.keyboard;
        }
        
        public override void Initialize()
        {
            AccessibilityManager.Self.Clear();
            
            base.Initialize();
            
            ipfman = InputProfileManager.Self;
            // Removed again in Destroy. These two handlers drive the whole learning sequence.
            ipfman.onLearningPass += onLearningPass;
            ipfman.onLearningInvalidKey += onLearningInvalidKey;
            
            myInit();
            
            // Must exist before buildInterface fills it and before any learning pass refreshes it.
            labels = new Dictionary <string, EvilGuiLabel>();

            buildInterface();
        }
        
        /// <summary>
        /// Every component name starts with "GUIConfig.", so destroyGui("GUIConfig") in Destroy
        /// removes them all. Each binding gets one row: the localized name at x 64 and the key text
        /// at x 400. The y position is 96 + 48 × row, so the third binding (counter 2) sits at 192.
        /// The panel then fades from 0 to 1 over one second.
        /// </summary>
        public void buildInterface()
        {
            // Captured by the delegate and increased once per binding, so row order follows the
            // order of foreachBinding.
            int counter = 0;
            
            mainPanel = EvilGuiPanel.create("GUIConfig.mainPanel", 0, 0, 800, 600);
            mainPanel.setSkin("PanelComplex");
            mainPanel.horizontalAlign = EvilGuiComponent.Align.Middle;
            mainPanel.verticalAlign = EvilGuiComponent.Align.Middle;
            
            EvilGuiPanel mainPanelHeader = EvilGuiPanel.create("GUIConfig.mainPanelHeader", 32, -79, 766, 128, mainPanel, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
            mainPanelHeader.setSkin("PanelComplexHeader");

            
            // Header text depends on learnDevice, which is why myInit has to run first.
            title = EvilGuiLabel.create("GUIConfig.mainPanelTitle",
                ((learnDevice == LearnDevice.keyboard) ? 
                    Localization.Self.Get("Menu_Controls_Keyboard") : 
                    Localization.Self.Get("Menu_Controls_Controller")), 
                70, 0, 
                mainPanelHeader,
                EvilGuiComponent.Align.Middle, 
                EvilGuiComponent.Align.Left);
            
            title.setSkin("karnivore32");
            title.setColor(Color.black);
            
            if (titleString != string.Empty)
            {
                EvilGuiLabel subTitle = EvilGuiLabel.create("GUIConfig.controllers", 
                    titleString, 
                    0, 32, 
                    mainPanel, 
                    EvilGuiComponent.Align.Top, 
                    EvilGuiComponent.Align.Middle);
                
                subTitle.setSkin("karnivore32");
                subTitle.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
            }
            
            ipfman.currentProfile.foreachBinding(
                delegate(string id, InputEntry entry)
                {
                    string keyName = getLabel(entry);
                    
                    EvilGuiLabel label = EvilGuiLabel.create("GUIConfig." + entry.ID,
                        Localization.Self.Get("CNT_CONFIG_" + entry.ID),
                        64, 96 + 48 * counter,
                        mainPanel,
                        EvilGuiComponent.Align.Top,
                        EvilGuiComponent.Align.Left);
                    
                    label.setSkin("karnivore32");
                    label.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
                    
                    EvilGuiLabel key = EvilGuiLabel.create("GUIConfig.key_" + entry.ID, keyName, 
                        400, 96 + 48 * counter,
                        mainPanel,
                        EvilGuiComponent.Align.Top, 
                        EvilGuiComponent.Align.Left);
                    
                    key.setSkin("karnivore32");
                    key.setColor(textColor);
                    key.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
                    
                    // The indexer overwrites the entry when an ID repeats, so only the last row
                    // for that ID gets refreshed later.
                    labels[entry.ID] = key;

                    counter++;
                }
            );
                    
            EvilGuiLabel learningtuff = EvilGuiLabel.create("GUIConfig.lrnstring", 
                                                            Localization.Self.Get("CNT_LEARN"),
                                                            32, 32,
                                                            mainPanel,
                                                            EvilGuiComponent.Align.Bottom,
                                                            EvilGuiComponent.Align.Middle);
            
            learningtuff.setSkin("karnivore32");
            learningtuff.setAlignment(EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Left);
            
            if (mainPanel != null)
            {
                // Starts the panel fully transparent so the easing below can fade it in.
                mainPanel.setAlpha(0);
            }
            
            Easing.easeFloat(0, 1, 1, EasingType.OutCubic).setOnEasingProgressFloat(
                delegate(Easing es, float val)
                {
                    if (mainPanel != null)
                    {
                        mainPanel.setAlpha(val);
                    }
                }
            );
        }
        
        /// <summary>
        /// Builds the shown key text from localization entries keyed by KeyCode names. An axis on
        /// keyboard gives "key1 - key2". An axis on a controller gives the alt1/alt2 pair when
        /// alt1Key is set, and otherwise the localized axisMapping. A button gives key1 on keyboard
        /// and key2 on a controller. Any other type returns an empty string.
        /// </summary>
        public string getLabel(InputEntry entry)
        {
             string keyName = string.Empty;
                    
             switch (entry.type)
             {
                case InputType.Axis:
                // Appending "" turns each KeyCode into its enum name, which becomes the lookup
                // key.
                if (learnDevice == LearnDevice.keyboard)
                  keyName = Localization.Self.Get(entry.key1+"") + " - " + Localization.Self.Get(entry.key2+"");
                  else
                  {
                    if (entry.alt1Key != KeyCode.None)
                    {
                      keyName = Localization.Self.Get(entry.alt1Key +"") + " - " + Localization.Self.Get(entry.alt2Key+"");
                    } else
                    {
                      keyName = Localization.Self.Get(entry.axisMapping);
                    }
                  }
                  break;
                
                case InputType.Button:
                  
                  if (learnDevice == LearnDevice.keyboard)
                  {
                    keyName = Localization.Self.Get(entry.key1+"");
                  }
                  else
                  {
                    keyName = Localization.Self.Get(entry.key2+"");
                  }
                  break;
             }
             
             return keyName;
      }
        
        /// <summary>
        /// Unsubscribing needs ipfman, so Initialize must have run before this is called.
        /// </summary>
        public override void Destroy()
        {   
            EvilGui.instance().destroyGui("GUIConfig");
            
            ipfman.onLearningPass -= onLearningPass;
            ipfman.onLearningInvalidKey -= onLearningInvalidKey;
            base.Destroy();
        }
        
        public override void Update()
        {
            base.Update();

            // L starts a session only when none is running.
            if (Input.GetKeyUp(KeyCode.L)
                && !isLearning)
            {
                 startLearning();
            }
            
            // Back, from the profile button or Escape, is ignored during learning. Escape is also
            // denied as a bindable key for the whole session.
            if (InputProfileManager.Self.getButtonDown("Back") || Input.GetKeyDown (KeyCode.Escape))
            {
                if (!isLearning)
                {
                    back();
                }
            }
            
            if (scheduleCloseLearning)
            {
               isLearning = false;
               scheduleCloseLearning = false;
            }
        }
        
        /// <summary>
        /// Takes a snapshot of the binding IDs and resets the index. It denies Escape, KeypadEnter
        /// and Return so they cannot be bound, then asks for binding 0. Every later binding is
        /// requested from onLearningPass. It reads index 0 with no check, so the profile needs at
        /// least one binding.
        /// </summary>
        public void startLearning()
        {
            learningBindings = ipfman.currentProfile.getBindingsID();
            learningKeyIndex = 0;
            isLearning = true;
            
            ipfman.resetDeniedKeys();
            ipfman.addDeniedKey(KeyCode.Escape);
            ipfman.addDeniedKey(KeyCode.KeypadEnter);
            ipfman.addDeniedKey(KeyCode.Return);
            
            // Only the first binding is requested here; when its learningEnded pass arrives, the
            // next one is asked for.
            ipfman.learnBinding(learningBindings[learningKeyIndex], learnDevice);
        }
        
        /// <summary>
        /// Ignores which key was pressed and shows a fixed localized notice through the title
        /// slide.
        /// </summary>
        public void onLearningInvalidKey(UnityEngine.KeyCode jey)
        {
            deniedKeyMessage(Localization.Self.Get("InvalidKey"));
        }
        
        /// <summary>
        /// Every branch returns true. The prompt title combines CNT_CONFIG_Learning with the
        /// binding's name, and the message key is CNT_CONFIG_&lt;id&gt;_&lt;passDescriptorID&gt;,
        /// so each pass of each binding needs its own localization entry.
        /// </summary>
        public bool onLearningPass(LearningPassDescriptor pass, InputEntry binding)
        {
            if (pass.pass != LearningPass.learningEnded
                && pass.pass != LearningPass.learningAborted)
            {
                string uno = Localization.Self.Get("CNT_CONFIG_Learning");
                string due = Localization.Self.Get("CNT_CONFIG_" + learningBindings[learningKeyIndex]);
                string tre = Localization.Self.Get("CNT_CONFIG_" + learningBindings[learningKeyIndex] + "_" + pass.passDescriptorID);
                
                message(uno + " " + due, tre);
                return true;
            }
            
            // On abort, the rows are reloaded from the profile, the splash closes, and isLearning
            // is cleared one Update later through scheduleCloseLearning. This path does not save
            // the profile.
            if (pass.pass == LearningPass.learningAborted)
            {
                message("Learning stopped", string.Empty);
                ipfman.currentProfile.foreachBinding(
                    delegate(string id, InputEntry entry)
                    {
                        labels[entry.ID].setText(getLabel(entry));
                    }
                );
                
                closeMessage();
                
                scheduleCloseLearning = true;
                
                return true;
            }

            if (pass.pass == LearningPass.learningEnded)
            {
                // With 5 bindings, the fifth learningEnded moves the index from 4 to 5, which
                // equals Length and leads to the save branch.
                learningKeyIndex++;
                
                Debug.Log("Session Ended, index: " + learningKeyIndex + "/" + learningBindings.Length);
                
                if (learningKeyIndex == learningBindings.Length)
                {
                    // Saved under the profile name from GameOptions, and only after every binding
                    // has been learned.
                    ipfman.saveProfile(GameOptions.Self.controls_ProfileName);

                    message(Localization.Self.Get("CNT_MSG_1"), Localization.Self.Get("CNT_MSG_2"));
                    ipfman.currentProfile.foreachBinding(
                        delegate(string id, InputEntry entry)
                        {
                            labels[entry.ID].setText(getLabel(entry));
                        }
                    );
                    
                    // closeMessage waits 3 seconds, so the completion text stays readable first.
                    closeMessage();        
                    
                    isLearning = false;
                    return true;
                }
                
                // Otherwise the next binding in the snapshot is requested.
                ipfman.learnBinding(learningBindings[learningKeyIndex], learnDevice);
            }
            
            return true;
        }
        
        //
        // GUI
        //
        public void back()
        {
            // Leaves this view by switching the logic to the controls logic state.
            logic.Change(new JaltatoRetroLogicState_Controls(JaltatoRetroGame.current.logic));
        }
        
        /// <summary>
        /// GUI callback signature; both arguments are ignored.
        /// </summary>
        public void hBackNEWGUI(Vector3 coords, EvilGuiComponent cmp)
        {
            back ();
        }
        
       /// <summary>
       /// The first call, when blackScreen is null, fades the main panel out over 0.5 s. It then
       /// builds a band 128 px tall and Screen.width + 8 px wide, parked off screen at x =
       /// −Screen.width, slides it to 0, and fades the band and labels in over one second. A later
       /// call while the splash exists fades the labels out over 0.3 s, swaps the strings, and
       /// fades them back in after 0.4 s.
       /// </summary>
       public void message(string _title, string _message)
        {
            if (blackScreen == null)
            {
                Easing.easeFloat(1, 0, 0.5f, EasingType.OutCubic).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        mainPanel.setAlpha(val);
                    }
                );
                
                blackScreen = EvilGuiPanel.create("GUIConfig.splashBlackScreen", 
                                                    -Screen.width, 
                                                    0, 
                                                    Screen.width + 8, 
                                                    128,
                                                    null,
                                                    EvilGuiComponent.Align.Middle,
                                                    EvilGuiComponent.Align.Left);
                                                            
                blackScreen.setSkin("IntroFadeIn");
                blackScreen.setColor(blackScreenColor);
                // Raised 10 above its default, and both labels sit one above it, so the splash
                // draws over the main panel.
                blackScreen.zorder += 10;
                
                text = EvilGuiLabel.create("GUIConfig.splashText", 
                                              _message, 
                                              0, 
                                              15, 
                                              null,
                                              EvilGuiComponent.Align.Middle,
                                              EvilGuiComponent.Align.Middle);
                
                text.setSkin("SplashText");
                text.setColor(textColor);
                text.zorder = blackScreen.zorder + 1;
                
                // Overwrites the header title reference, so deniedKeyMessage targets the splash
                // title from here on.
                title = EvilGuiLabel.create("GUIConfig.splashTitle", 
                                              _title, 
                                              0, 
                                              -30, 
                                              null,
                                              EvilGuiComponent.Align.Middle,
                                              EvilGuiComponent.Align.Middle);
                
                title.setSkin("SplashTitle");
                title.setColor(titleColor);
                title.zorder = blackScreen.zorder + 1;
                
                Easing.easeFloat(blackScreen.x, 0, 1, EasingType.OutCubic).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        if (blackScreen != null)
                        {
                            blackScreen.x = (int)val;
                        }
                    }
                );
                
                Easing.easeFloat(0, 1, 1, EasingType.OutCubic).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        // A close that completes during the fade has cleared the splash.
                        if (blackScreen == null || text == null || title == null) return;
                        // Dividing by 1.2 caps the band at about 0.83 alpha, so the panel behind
                        // it stays faintly visible.
                        blackScreen.setAlpha(val/1.2f);
                        text.setAlpha(val);
                        title.setAlpha(val);
                    }
                );
            }
            else
            {
                Easing.easeFloat(1, 0, 0.3f, EasingType.InCubic).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        if (title != null && text != null)
                        {
                            text.setAlpha(val);
                            title.setAlpha(val);
                        }
                    }
                ).setOnEasingComplete(
                    delegate()
                    {
                        // Skips the swap if closeMessage cleared the splash while the labels were
                        // fading out.
                        if (title != null && text != null)
                        {
                            text.setText(_message);
                            title.setText(_title);
                            
                            Easing.easeFloat(0, 1, 0.3f, EasingType.OutCubic).setOnEasingProgressFloat(
                                delegate(Easing es, float val)
                                {
                                    if (title != null && text != null)
                                    {
                                        text.setAlpha(val);
                                        title.setAlpha(val);
                                    }
                                }
                            ).setDelay(0.4f);
                        }
                    }
                );
            }
        }
        
        /// <summary>
        /// After a 3 s delay, two one-second easings run together: one slides the band back to
        /// −Screen.width and one fades it from 0.5 alpha while the labels fade from 1. When the
        /// fade completes, the splash is destroyed and the main panel fades back in over 0.5 s.
        /// </summary>
        public void closeMessage()
        {
            Easing.easeFloat(0, -Screen.width, 1, EasingType.OutCubic).setOnEasingProgressFloat(
                delegate(Easing es, float val)
                {
                    if (blackScreen != null)
                    {
                        blackScreen.x = (int)val;
                    }
                }
            ).setDelay(3);
            
            Easing.easeFloat(1, 0, 1, EasingType.OutCubic).setOnEasingProgressFloat(
                delegate(Easing es, float val)
                {
                    if (blackScreen == null)
                    {
                        return;
                    }
                    
                    blackScreen.setAlpha(val/2.0f);
                    text.setAlpha(val);
                    title.setAlpha(val);
                }
            ).setOnEasingComplete(
                delegate()
                {
                    // blackScreen, text and title are cleared so a later message() call builds the
                    // splash again instead of taking the cross-fade path.
                    EvilGui.instance().destroyGuiComponent("GUIConfig", "splashBlackScreen");
                    EvilGui.instance().destroyGuiComponent("GUIConfig", "splashText");
                    EvilGui.instance().destroyGuiComponent("GUIConfig", "splashTitle");
                    blackScreen = null;
                    text = null;
                    title = null;
                    
                    Easing.easeFloat(0, 1, 0.5f, EasingType.OutCubic).setOnEasingProgressFloat(
                        delegate(Easing es, float val)
                        {
                            if (mainPanel != null)
                            {
                                mainPanel.setAlpha(val);
                            }
                        }
                    );
                }
            ).setDelay(3);
        }
        
        /// <summary>
        /// Does nothing while another run is active or while title is null. Four timed easings then
        /// play: 0–0.2 s slide out to −Screen.width and show the notice; 0.2–0.4 s slide in from
        /// Screen.width to the starting x; hold for 0.5 s; 0.9–1.1 s slide out and restore the old
        /// text; 1.1–1.3 s slide back in and set dkmDone.
        /// </summary>
        public void deniedKeyMessage(string newMessage)
        {
            if (title == null || dkmDone == false)
            {
                return;
            }
            
            dkmDone = false;
            
            // Position and text are captured first so the last two steps can restore them exactly.
            int startX = title.x;
            string oText = title.text;
            
            float duration1 = 0.2f, duration2 = 0.2f, duration3 = 0.5f;
            
            Easing.easeFloat(startX, -Screen.width, duration1, EasingType.InOutCubic).setOnEasingProgressFloat(
                delegate(Easing es, float val)
                {                        
                    // closeMessage may null title while this runs, so every step checks before
                    // moving it.
                    if (title == null)
                    {
                        return;
                    }
                    
                    title.x = Mathf.RoundToInt(val);
                }
            ).setOnEasingComplete(
                delegate()
                {
                    if (title != null) title.setText(newMessage);
                }
            );
            
            Easing.easeFloat(Screen.width, startX, duration2, EasingType.InOutCubic).setOnEasingProgressFloat(
                delegate(Easing es, float val)
                {                        
                    if (title == null)
                    {
                        return;
                    }
                    
                    title.x = Mathf.RoundToInt(val);
                }
            ).setDelay(duration2);
            
            // Delay 0.2 + 0.2 + 0.5 = 0.9 s, which leaves the notice centred for 0.5 s.
            Easing.easeFloat(startX, -Screen.width, duration1, EasingType.InOutCubic).setOnEasingProgressFloat(
                delegate(Easing es, float val)
                {                        
                    if (title == null)
                    {
                        return;
                    }
                    
                    title.x = Mathf.RoundToInt(val);
                }
            ).setOnEasingComplete(
                delegate()
                {
                    if (title != null) title.setText(oText);
                }
            ).setDelay(duration2+duration1+duration3);
            
            // Delay 0.2 × 2 + 0.2 + 0.5 = 1.1 s, right when the previous slide-out ends.
            Easing.easeFloat(Screen.width, startX, duration2, EasingType.InOutCubic).setOnEasingProgressFloat(
                delegate(Easing es, float val)
                {                        
                    if (title == null)
                    {
                        return;
                    }
                    
                    title.x = Mathf.RoundToInt(val);
                }
            ).setDelay(duration2*2+duration1+duration3).setOnEasingComplete(
                delegate()
                {
                    dkmDone = true;
                }
            );
        }
    }
}
