/*
 * Shows the end-of-level screen: a captured frame as a background, a sliding black banner with a
 * win or lose title, a level score bar and a total score bar, then badges that raise the level
 * score or the multiplier before the total rolls up. Initialize builds the gadgets and creates a
 * ScoreAnimation, which shows the BadgeIcon list one icon at a time. When an icon finishes sliding
 * in, it starts a score or multiplier tween, and that tween's completion calls
 * ScoreAnimation.NextMul for the next icon. The three classes share state through their static
 * current fields and the view state's public point, multiplier and gadget fields. The Win and Lose
 * subclasses wait a minimum time, then on input move on to the next level, a retry, or game over.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using telvaTro.Processes;
using telvaTro.GUI3D;
using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
    /// <summary>
    /// Base outro view state. Initialize must run before the badge sequence, because BadgeIcon and
    /// ScoreAnimation reach this instance through current and read and write its fields directly.
    /// </summary>
    public class JaltatoRetroViewState_LevelOutro : JaltatoRetroViewState
    {
        /// <summary>
        /// Set in Initialize and cleared in Destroy. Tween callbacks in BadgeIcon and
        /// ScoreAnimation read it, and some of them do so without a null check.
        /// </summary>
        public static JaltatoRetroViewState_LevelOutro current = null;

        protected JaltatoRetroLogicState_LevelOutro _logicLevelOutro;

        /// <summary>
        /// Prefix for every gadget name created in Initialize; Destroy passes it to destroyGui to
        /// remove them together.
        /// </summary>
        protected string _guiName = "Outro";

        protected GUI3DScale9 _backGround;

        #region Gadgets

        public EvilGuiPanel blackScreen = null;
        public EvilGuiLabel missionStatusLabel = null;
        public EvilGuiImage redBar = null;
        public EvilGuiImage redBarL = null;
        public EvilGuiImage redBarR = null;
        public EvilGuiLabel redBarMulLabel = null;
        public EvilGuiLabel redBarScore = null;
        public EvilGuiImage blueBar = null;
        public EvilGuiLabel blueBarScore = null;

        #endregion

        #region AnimationValues

        /// <summary>
        /// Level score target. hBangComplete adds each badge's score bonus here as soon as its
        /// tween starts, so the field holds the final value while the label is still counting up.
        /// </summary>
        public float currentLevelPoint = 0;
        public float currentGlobalPoint = 0;
        /// <summary>
        /// Running multiplier, starting at 1. Each multiplier badge adds its factor minus one, so
        /// factors 1.5 then 2 give 1 → 1.5 → 2.5.
        /// </summary>
        public float mulValue = 1f;

        #endregion

        public JaltatoRetroViewState_LevelOutro(JaltatoRetroView parentGameView)
            : base(parentGameView)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // Published before any tween or the ScoreAnimation is created, because their callbacks
            // go through current.
            current = this;

            GUI3DGadget.InitGUILayerIfNotExists();

            // The cast throws if the logic state is not a JaltatoRetroLogicState_LevelOutro.
            _logicLevelOutro = (JaltatoRetroLogicState_LevelOutro)logic;

            // Both scores start from the values the logic state recorded; the level score grows
            // from here as badges apply.
            currentLevelPoint = _logicLevelOutro.lastLevelPoints;
            currentGlobalPoint = _logicLevelOutro.lastGlobalPoints;

            #region 3D Gadget

            // The background is built from the captured frame only when one exists. The fade-in
            // tween below skips _backGround when no capture exists.
            if (CameraManager.screenShotTexture != null)
            {
                // ReadPixels copies from whichever RenderTexture is active, so the capture is made
                // active for the read and the previous one is restored right after.
                RenderTexture previousActive = RenderTexture.active;
                RenderTexture.active = CameraManager.screenShotTexture;
                if (CameraManager.screenShotTexture == null)
                {
                    EvilLogger.log("NULL");
                }
                Texture2D tex1 = new Texture2D(CameraManager.screenShotTexture.width, CameraManager.screenShotTexture.height);
                Rect textureRect = new Rect(0, 0, CameraManager.screenShotTexture.width, CameraManager.screenShotTexture.height);
                tex1.ReadPixels(textureRect, 0, 0);
                RenderTexture.active = previousActive;
                // Apply uploads the pixels read into the texture so the material can draw them.
                tex1.Apply();
                _backGround = GUI3DGadget.CreateScale9("Box_Background", tex1, new Rect(10, 10, 44, 44), 0.1f, new Vector3(0, 0, 0), Vector3.zero, Vector3.one, null);
                // The background is sized to a third of the screen in each dimension.
                _backGround.Set2DRect(new Rect(0, 0, (float)Screen.width / 3, (float)Screen.height / 3));
                _backGround.Scale = _backGround.Scale;
                _backGround.GameObject.renderer.material.shader = Shader.Find("Self-Illumin/Diffuse2Side");
                // Lowering the render queue makes the background draw ahead of materials left at
                // the shader's queue.
                _backGround.GameObject.renderer.material.renderQueue -= 10;
                // Starts black; the fade tween below raises it to opaque white over one second.
                _backGround.GameObject.renderer.material.color = Color.black;
            }



            #endregion

            string labelText = Localization.Self.Get("[Mission_Win]");
            // The Lose subclass reuses this method, so the title is chosen by the runtime type.
            if (this is JaltatoRetroViewState_LevelOutro_Lose)
            {
                labelText = Localization.Self.Get("[Mission_Lose]");
            }

            // The banner starts 32 pixels short of the right edge and is eased to x = 0.
            float newX = Screen.width - 32;

            blackScreen = EvilGuiPanel.create(_guiName + ".OutrosplashBlackScreen",
                (int)newX, -80, Screen.width + 64, 256,
                null,
                EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left
                );
            blackScreen.setSkin("IntroFadeIn");
            blackScreen.setColor(new Color(0, 0, 0, 0));

            missionStatusLabel = EvilGuiLabel.create(_guiName + ".OutrosplashTextO", labelText,
                                                     30, -64, blackScreen,
                                                     EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
            missionStatusLabel.setSkin("OutroTitle");
            missionStatusLabel.setColor(new Color(1, 1, 1, 0));

            #region Main Bar

            // The red bar starts two screen widths to the right and is eased to 0. Its two
            // children sit 2048 to either side, extending the strip to three 2048-wide segments.
            float newRedBarX = Screen.width * 2;
            int newBarHeight = 128;
            redBar = EvilGuiImage.create(_guiName + ".OutroBarRed",
                (Texture)ResourcesManager.Self.LoadGUITexture("score_bar_top"),
                (int)newRedBarX, 122,
                2048, newBarHeight,
                null,
                EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle
            );

            var twoBarRedL = EvilGuiImage.create(_guiName + ".OutrBarRedL",
                (Texture)ResourcesManager.Self.LoadGUITexture("score_bar_top"),
                2048, 0, 2048, newBarHeight,
                redBar
            );

            var twoBarRedR = EvilGuiImage.create(_guiName + ".OutrBarRedR",
                (Texture)ResourcesManager.Self.LoadGUITexture("score_bar_top"),
                -2048, 0, 2048, newBarHeight,
				redBar
            );
            redBarR = twoBarRedR;
            redBarL = twoBarRedL;

            #region Set Alpha 0 ColorS

            // All three pieces start transparent; the shared one-second fade tween raises their
            // alpha.
            redBar.setColor(new Color(1, 1, 1, 0));
            redBarR.setColor(new Color(1, 1, 1, 0));
            redBarL.setColor(new Color(1, 1, 1, 0));

            #endregion

            #region LevelPart

            var levelLabel = EvilGuiLabel.create(_guiName + ".OutroBarRedKeyLabel",
                                                 Localization.Self.Get("Level"),
                                                 810, -2,
                                                 redBar,
                                                 EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
            levelLabel.setSkin("karnivore32");
            redBarMulLabel = EvilGuiLabel.create(_guiName + ".OutroBarRedMulLabel",
                                                     "X1.0",
                                                     1042, -2,
                                                     redBar,
                                                    EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
            redBarMulLabel.setSkin("karnivore32");
            // Placeholder text; SetScoreText overwrites it at the end of Initialize.
            redBarScore = EvilGuiLabel.create(_guiName + ".OutroBarRedScore",
                                              Localization.Self.Get("0000000"),
                                              1196, -2,
                                              redBar,
                                              EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
            redBarScore.setSkin("karnivore32");
            #endregion
            #endregion
            EvilLogger.log("7");
            #region TotalPart

            // Mirrors the red bar: it starts two screen widths to the left and settles at x = -8.
            float blueBarX = -Screen.width * 2;
            int blueBarY = 220;
            blueBar = EvilGuiImage.create(_guiName + ".OutroBarBlue",
                (Texture)ResourcesManager.Self.LoadGUITexture("score_bar_bot"), (int)blueBarX, blueBarY,
                1024, 128,
                null,
                EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle
            );
            EvilLogger.log("8");
            blueBar.setColor(new Color(1, 1, 1, 0));
            var blueBarLabel = EvilGuiLabel.create(_guiName + ".OutroBarBlueLabel",
                                                   Localization.Self.Get("Total"),
                                                   352, -2,
                                                   blueBar,
                                                   EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
            blueBarLabel.setSkin("karnivore32");

            blueBarScore = EvilGuiLabel.create(_guiName + ".OutroBarBlueScore",
                                               Localization.Self.Get("0000000"),
                                               624, -2,
                                               blueBar,
                                               EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
            blueBarScore.setSkin("karnivore32");
            #endregion
            EvilLogger.log("9");
            // Every entry tween here lasts one second with the same easing, so the banner and both
            // bars arrive together.
            Easing.easeFloat(newX,
                0, 1, EasingType.InOutQuintic).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        blackScreen.x = (int)val;
                    });

            Easing.easeFloat(newRedBarX, 0, 1f, EasingType.InOutQuintic).setOnEasingProgressFloat(
                delegate(Easing es, float val)
                {
                    redBar.x = (int)val;
                });

            Easing.easeFloat(blueBarX, -8, 1, EasingType.InOutQuintic).setOnEasingProgressFloat(
                delegate(Easing es, float val)
                {
                    blueBar.x = (int)val;
                });

            // Shared fade driver with val going from 0 to 1. The background and banner reach full
            // opacity, while the title and bars stop at 70% alpha; for example, val 0.5 gives the
            // bars an alpha of 0.35.
            Easing.easeFloat(0, 1, 1, EasingType.InOutQuintic).setOnEasingProgressFloat(
                delegate(Easing es, float val)
                {
                    // Skipped when no capture existed, because then no background was built.
                    if (_backGround != null)
                    {
                        _backGround.GameObject.renderer.material.color = new Color(val, val, val, val);
                    }
                    blackScreen.setColor(new Color(0, 0, 0, val));
                    missionStatusLabel.setColor(new Color(1, 1, 1, val * 0.70f));
                    Color gColor = new Color(1, 1, 1, val * 0.70f);
                    redBar.setColor(gColor);
                    redBarR.setColor(gColor);
                    redBarL.setColor(gColor);
                    blueBar.setColor(new Color(1, 1, 1, val * 0.70f));
                });

            SetScoreText(redBarScore, currentLevelPoint);
            SetScoreText(blueBarScore, currentGlobalPoint);

            // The ScoreAnimation is not kept in a field. Its constructor registers it with
            // ApplicationManager and in ScoreAnimation.current, and one second later it starts
            // showing these icons in list order.
            List<BadgeIcon> img = JaltatoRetroStats.Self.GetBadgeIcons();

            ScoreAnimation scoreAnimation = new ScoreAnimation(img);

            GenericFadeIn();
        }

        public override void Update()
        {
            base.Update();
            // Polled every frame so the subclass can decide when to leave the outro.
            CheckNext();
        }

        /// <summary>
        /// Pads to eight digits and rounds away the fraction, e.g. 1234.6 → "00001235". The tweens
        /// call this every frame with intermediate values.
        /// </summary>
        public void SetScoreText(EvilGuiLabel label, float score)
        {
            label.setText(string.Format("{0:00000000}", score));
        }

        public override void Destroy()
        {
            if (_backGround != null)
            {
                _backGround.Destroy();
            }
            EvilGui.instance().destroyGui(_guiName);
            // Removes the easings before current is cleared below, so badge and score callbacks
            // that use current without a check no longer run.
            EasingManager.removeAllEasings();
            base.Destroy();
            current = null;

            // After the outro's own GUI is destroyed, a full-screen black panel at z-order 1000 is
            // created and updated once straight away. Its name does not start with _guiName.
            EvilGuiPanel blackScreen = EvilGuiPanel.create("LevelOutroTransition.planeOutro", -4, -20, Screen.width + 8, Screen.height + 20);
            blackScreen.setSkin("IntroFadeIn");
            blackScreen.setColor(Color.black);
            blackScreen.zorder = 1000;
            blackScreen.Update();
        }

        /// <summary>
        /// Hooks for the subclasses: CheckNext is polled by Update, and GoToNextStep performs the
        /// exit. Both do nothing here.
        /// </summary>
        protected virtual void CheckNext()
        { }
        public virtual void GoToNextStep()
        { }
    }

    #region BADGEANIMATION

    /// <summary>
    /// One badge in the outro sequence. It holds its icon and bonus, builds its gadgets when
    /// ScoreAnimation reaches it, and applies its bonus to the view state once its slide-in ends.
    /// </summary>
    public class BadgeIcon : IProcess
    {
        public enum STATES
        {
            SBANG
        }

        public JaltatoRetroBadgeLogic logic;

        public Texture iconTexture;
        /// <summary>
        /// hBangComplete applies only one of these two values: a nonzero score bonus wins;
        /// otherwise the multiplier factor is used.
        /// </summary>
        public float valueToAddToLevelScore;
        public float valueToAddToMulValue;

        public EvilGuiImage iconGadget;
        public string iconGadgetName;

        protected STATES _currentState;

        /// <summary>
        /// Builds a badge from raw values without a badge logic, so logic stays null.
        /// </summary>
        public static BadgeIcon Create(Texture iconTexture, float valueToAddToLevelScore, float valueToAddToMulValue)
        {
            BadgeIcon b = new BadgeIcon();
            b.iconTexture = iconTexture;
            b.valueToAddToLevelScore = valueToAddToLevelScore;
            b.valueToAddToMulValue = valueToAddToMulValue;
            return b;
        }

        public static BadgeIcon Create(JaltatoRetroBadgeLogic badgeLogic)
        {
            BadgeIcon b = new BadgeIcon();
            b.logic = badgeLogic;
            // The icon is looked up by the badge logic's runtime type name under Badge/, and falls
            // back to Badge_Default when that load returns null.
            b.iconTexture = ResourcesManager.Self.LoadGUITexture("Badge/" + badgeLogic.GetType().Name);
            if (b.iconTexture == null)
            {
                b.iconTexture = ResourcesManager.Self.LoadGUITexture("Badge/Badge_Default");
            }

            b.valueToAddToLevelScore = badgeLogic.GetValueToSum();
            b.valueToAddToMulValue = badgeLogic.GetValueToMul();
            return b;
        }

        #region IPROCESS

        #region propierties

        public bool ignorePause
        {
            get { return false; }
        }

        #endregion

        public void CreateIcon(EvilGuiComponent parent, int index)
        {
            iconGadgetName = "badge_" + iconTexture.name;
            // Created one screen width to the left of the parent, then slid into place below.
            iconGadget = EvilGuiImage.create("Badges_" + iconGadgetName, iconTexture, -Screen.width, 0, 64, 64, parent);

            // A score badge shows "+" and its bonus, a multiplier badge "x" and its factor; for
            // example, bonus 0 and factor 1.5 give "x1.5". A badge with both values set shows only
            // the score.
            string labelText = (valueToAddToLevelScore == 0) ? "x" + valueToAddToMulValue : "+" + valueToAddToLevelScore;

            EvilGuiLabel iconLabel = EvilGuiLabel.create("Badges." + iconGadgetName + "_label", labelText, 0, 70, iconGadget, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
            iconLabel.setSkin("karnivore16Middle");

            // The name label is localized using the badge logic's type name as the key.
            EvilGuiLabel iconName = EvilGuiLabel.create("Badges." + iconGadgetName + "_name", Localization.Self.Get(logic.GetType().Name), 100, 0, iconGadget, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Right);
            iconName.setSkin("karnivore64Right");
            iconName.setFontSize(35);

            // The 0.75-second tween acts only as a delay; after it, the name fades from opaque to
            // transparent over one second.
            Easing.easeFloat(0, 1, 0.75f, EasingType.Linear).setOnEasingComplete(
                delegate
                {
                    Easing.easeFloat(1, 0, 1, EasingType.Linear).setOnEasingProgressFloat(
                        delegate(Easing es, float val)
                        {
                            if (iconName != null)
                            {
                                iconName.setColor(new Color(1, 1, 1, val));
                            }
                        });
                });

            int iconSize = 70;

            // Icon i ends at x = -i·70 + 35; for example, index 2 lands at -105, one 70-pixel slot
            // left of index 1. The end of this slide triggers hBangComplete.
            Easing.easeFloat(-Screen.width, (-index * iconSize) + (iconSize * 0.5f), 0.4f, EasingType.InOutCubic).setOnEasingProgressFloat(
                delegate(Easing es, float val) { iconGadget.x = (int)val; }).onEasingComplete += hBangComplete;
            // At the same time, the parent panel moves 70 pixels left, so the whole row shifts by
            // one slot per badge.
            Easing.easeFloat(parent.x, parent.x - (iconSize * 0.5f) - (iconSize * 0.5f), 0.4f, EasingType.OutInQuartic).setOnEasingProgressFloat(
                delegate(Easing es, float val) { parent.x = (int)val; });
            // Registers the badge as a running process with ApplicationManager.
            Initialize();
        }
        public void SetState(STATES state)
        {
            _currentState = state;
        }

        public void Initialize()
        {
            ApplicationManager.Run(this);
        }

        public void Update()
        {
            switch (_currentState)
            {
                case STATES.SBANG:
                    break;
            }
        }

        public void Destroy()
        {
        }

        #endregion

        public void hBangComplete()
        {
            // Badges whose gadget name contains "time" leave the multiplier label alone. Others
            // rewrite it from mulValue without the "X" prefix, so a value of 1 shows as "1".
            if (!iconGadgetName.Contains("time"))
            {
                // Stops when the outro was destroyed while the slide-in ran.
                if (JaltatoRetroViewState_LevelOutro.current == null) return;
                if (JaltatoRetroViewState_LevelOutro.current.redBarMulLabel != null)
                {
                    JaltatoRetroViewState_LevelOutro.current.redBarMulLabel.setText(string.Empty + JaltatoRetroViewState_LevelOutro.current.mulValue);
                }
            }
            if (valueToAddToLevelScore != 0f)
            {
                if (JaltatoRetroViewState_LevelOutro.current == null) return;
                // The label counts up over two seconds, and the tween's completion advances
                // ScoreAnimation to the next badge.
                Easing.easeFloat(JaltatoRetroViewState_LevelOutro.current.currentLevelPoint,
                                 JaltatoRetroViewState_LevelOutro.current.currentLevelPoint + valueToAddToLevelScore,
                                 2, EasingType.Linear).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        JaltatoRetroViewState_LevelOutro.current.SetScoreText(JaltatoRetroViewState_LevelOutro.current.redBarScore, val);
                    }).onEasingComplete += hLevelScoreAddComplete;
                // The field jumps to the target at once, so the next badge starts from the new
                // total.
                JaltatoRetroViewState_LevelOutro.current.currentLevelPoint += valueToAddToLevelScore;
            }
            else if (valueToAddToMulValue != 0f)
            {
                // The factor is applied as an increment of factor minus one; for example, mulValue
                // 1.5 and factor 2 tween the label from 1.5 to 2.5 over two seconds.
                Easing.easeFloat(JaltatoRetroViewState_LevelOutro.current.mulValue,
                    JaltatoRetroViewState_LevelOutro.current.mulValue + (valueToAddToMulValue - 1),
                    2, EasingType.Linear).setOnEasingProgressFloat(
                        delegate(Easing es, float val)
                        {
                            JaltatoRetroViewState_LevelOutro.current.redBarMulLabel.setText("X" + string.Format("{0:0.0}", val));
                        }).onEasingComplete += hLevelScoreAddComplete;

                JaltatoRetroViewState_LevelOutro.current.mulValue += valueToAddToMulValue - 1;
            }
        }

        public void hLevelScoreAddComplete()
        {
            // Chains from this badge's finished bonus tween to the next badge in ScoreAnimation.
            ScoreAnimation.current.NextMul();
        }
    }

    /// <summary>
    /// Drives the badge sequence. It shows one BadgeIcon at a time in a shared parent panel, then
    /// rolls up the total and clears the level bar once the list is used up.
    /// </summary>
    public class ScoreAnimation : IProcess
    {
        public static ScoreAnimation current;

        protected EvilGuiPanel _parentPanel;
        protected List<BadgeIcon> _multiList;
        protected BadgeIcon _currentMultiplierIcon;
        /// <summary>
        /// Index of the next badge to show. It also equals the number of badges shown, which
        /// NextMul uses to move the row back.
        /// </summary>
        protected int _currentMulIcon;

        public ScoreAnimation(List<BadgeIcon> multiList)
        {
            _multiList = multiList;
            // Parent of all badge icons, created left of center and shifted by each badge's slide.
            _parentPanel = EvilGuiPanel.create("Outro.Badge_Parent", -Screen.width / 2 + 128, 0, Screen.width, 128, null, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
            _parentPanel.setSkin("EmptyMiddle");
            Initialize();
        }

        #region IPROCESS

        #region propierties

        public bool ignorePause
        {
            get { return false; }
        }

        #endregion

        public void Initialize()
        {
            current = this;
            // A one-second delay before the first NextMul, matching the length of the view state's
            // entry tweens.
            Easing.easeFloat(0, 1, 1, EasingType.Linear).setOnEasingComplete(() => { NextMul(); });
            ApplicationManager.Run(this);
        }

        public void Update()
        {
            if (_currentMultiplierIcon != null)
            {
            }
        }

        public void Destroy()
        {
            // Clears the static handle that BadgeIcon uses to chain to the next badge.
            current = null;
        }
        #endregion

        public void NextMul()
        {
            // With an empty list, the first call goes straight to the final branch.
            if (_currentMulIcon < _multiList.Count)
            {
                _currentMultiplierIcon = _multiList[_currentMulIcon];
                _currentMultiplierIcon.CreateIcon(_parentPanel, _currentMulIcon);
                _currentMultiplierIcon.SetState(BadgeIcon.STATES.SBANG);
            }
            else
            {
                float resultScore = JaltatoRetroViewState_LevelOutro.current.currentLevelPoint * JaltatoRetroViewState_LevelOutro.current.mulValue;


                // The total counts from its last recorded value to the match "Points" stat over
                // one second, and its completion runs hShowFinalScore.
                Easing.easeFloat(JaltatoRetroViewState_LevelOutro.current.currentGlobalPoint,
                                 (JaltatoRetroStats.Self.GetMatchStat("Points").floatValue), 1, EasingType.Linear).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        JaltatoRetroViewState_LevelOutro.current.SetScoreText(JaltatoRetroViewState_LevelOutro.current.blueBarScore, val);
                    }).onEasingComplete += hShowFinalScore;
                // The level score and multiplier labels run down to zero alongside the total; only
                // the multiplier callback checks current for null.
                Easing.easeFloat(JaltatoRetroViewState_LevelOutro.current.currentLevelPoint,
                                 0, 1, EasingType.Linear).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        JaltatoRetroViewState_LevelOutro.current.SetScoreText(JaltatoRetroViewState_LevelOutro.current.redBarScore, val);
                    });
                Easing.easeFloat(JaltatoRetroViewState_LevelOutro.current.mulValue,
                                 0, 1, EasingType.Linear).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        if (JaltatoRetroViewState_LevelOutro.current != null &&
                            JaltatoRetroViewState_LevelOutro.current.redBarMulLabel != null)
                        {
                            JaltatoRetroViewState_LevelOutro.current.redBarMulLabel.setText("X" + string.Format("{0:0.0}", val));
                        }
                    });

                // Moves the row back right by count/2·70 − 35; for example, 3 badges give 70,
                // which partly undoes the 70 pixels each slide took.
                Easing.easeFloat(_parentPanel.x,
                                 _parentPanel.x + _currentMulIcon / 2f * 70 - (35f), 1, EasingType.Linear).setOnEasingProgressFloat(
                    delegate(Easing es, float val)
                    {
                        if (_parentPanel != null)
                        {
                            _parentPanel.x = (int)val;
                        }
                    });
            }
            // Advanced after CreateIcon, so each icon receives its zero-based slot.
            _currentMulIcon++;
        }

        /// <summary>
        /// Slides the red bar four screen widths left while fading it out. Over the same second,
        /// the blue bar moves to the red bar's y minus 10.
        /// </summary>
        public void hShowFinalScore()
        {
            Easing.easeFloat(JaltatoRetroViewState_LevelOutro.current.redBar.x, -Screen.width * 4, 1, EasingType.InOutCubic).
                setOnEasingProgressFloat(
                delegate(Easing es, float val) { JaltatoRetroViewState_LevelOutro.current.redBar.x = (int)val; });
            Easing.easeFloat(1, 0, 1, EasingType.InOutCubic).setOnEasingProgressFloat(
                delegate(Easing es, float val) { JaltatoRetroViewState_LevelOutro.current.redBar.setColor(new Color(1, 1, 1, val)); });
            Easing.easeFloat(JaltatoRetroViewState_LevelOutro.current.blueBar.y, JaltatoRetroViewState_LevelOutro.current.redBar.y - 10, 1, EasingType.InOutCubic).
                setOnEasingProgressFloat(
            delegate(Easing es, float val) { JaltatoRetroViewState_LevelOutro.current.blueBar.y = (int)val; })
                    .setOnEasingComplete(() =>
                    { });
        }

        protected void FadeOut()
        {
            JaltatoRetroViewState.GenericFadeOut().setOnEasingComplete(() => { JaltatoRetroViewState_LevelOutro.current.GoToNextStep(); });
        }
    }

    #endregion

    /// <summary>
    /// Outro after a failed level. It flags the fade script as a loss and, on input, chooses
    /// between a retry and game over.
    /// </summary>
    public class JaltatoRetroViewState_LevelOutro_Lose : JaltatoRetroViewState_LevelOutro
    {
        /// <summary>
        /// Seconds since the outro started, summed from frame deltas; input is ignored for the
        /// first second.
        /// </summary>
        protected float minWaitCounter = 0;

        public JaltatoRetroViewState_LevelOutro_Lose(JaltatoRetroView parentGameView) : base(parentGameView) { }

        public override void Initialize()
        {
            base.Initialize();
            GUIGameFadeInScript.IsLose = true;
        }

        public override void Update()
        {
            base.Update();
        }

        protected override void CheckNext()
        {
            minWaitCounter += Time.deltaTime;
            if (minWaitCounter < 1)
                return;
            // Confirm, the Back button, Escape or the left mouse button exits. GetMouseButton
            // reports a held button on every frame, not just the press.
            if (AccessibilityManager.currentKeyb.OnOk() || InputProfileManager.Self.getButtonDown("Back") || Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButton(0))
            {
                JaltatoRetroGame.current.Garbaggia();
                GoToNextStep();
            }
        }

        public override void GoToNextStep()
        {
            AttributeLogic lifeAttribute = JaltatoRetroGame.current.logic.player.ship.attributes.GetAttribute("LifeNumber");
            // With more than one life left the level is retried; with one or fewer, the game is
            // over. For example, 2 lives retry and 1 goes to game over.
            if (lifeAttribute.floatValue > 1)
            {
                // The static flag is raised only around creating and switching to the game state,
                // and lowered right after that change.
                LevelLogic.StartNextLevelFromRestartState = true;
                logic.Change(new JaltatoRetroLogicState_Game(JaltatoRetroGame.current.logic));
                LevelLogic.StartNextLevelFromRestartState = false;
            }
            else
            {
                logic.Change(new JaltatoRetroLogicState_GameOver(logic.parentGamelogic));
            }
        }
    }

    /// <summary>
    /// Outro after a completed level. It waits two seconds before input counts, then goes to a
    /// named state or to the next level.
    /// </summary>
    public class JaltatoRetroViewState_LevelOutro_Win : JaltatoRetroViewState_LevelOutro
    {
        protected float minWaitCounter = 0;

        public JaltatoRetroViewState_LevelOutro_Win(JaltatoRetroView parentGameView) : base(parentGameView) { }

        public override void Initialize()
        {
            base.Initialize();
            // Sets the fade script's shared flag after base setup, replacing any value a lose
            // outro left.
            GUIGameFadeInScript.IsLose = false;
        }

        public override void Update()
        {
            base.Update();
        }

        protected override void CheckNext()
        {
            minWaitCounter += Time.deltaTime;
            if (minWaitCounter < 2)
                return;
            if (AccessibilityManager.currentKeyb.OnOk() || InputProfileManager.Self.getButtonDown("Back") || Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButton(0))
            {
                JaltatoRetroGame.current.Garbaggia();
                GoToNextStep();
            }
        }

        public override void GoToNextStep()
        {
			// A pending next-state name takes precedence and is cleared after use, so it fires
			// once. Otherwise the next level is loaded with its intro.
			if(!string.IsNullOrEmpty(JaltatoRetroLogicState_LevelOutro_Win.NEXTSTATENAME))
			{
				JaltatoRetroGame.current.logic.WinToStateImmediate(JaltatoRetroLogicState_LevelOutro_Win.NEXTSTATENAME);
				JaltatoRetroLogicState_LevelOutro_Win.NEXTSTATENAME = string.Empty;
			}
			else
			{
				JaltatoRetroGame.current.logic.ChangeLevelWithIntro(JaltatoRetroLogicState_LevelOutro_Win.NEXTLEVELNAME);
			}
        }
    }
}
