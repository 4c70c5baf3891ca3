/*
 * Shows a full-screen black panel with a localized "Game Over" label that fades in over one second
 * and then fades out, and afterwards moves logic to the score-sending state. Input is ignored for
 * the first second; after that OK, Back or Escape advances, and once three seconds pass it
 * advances by itself.
 */
using UnityEngine;

using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
	public class JaltatoRetroViewState_GameOver : JaltatoRetroViewState
	{		
		protected EvilGuiPanel blackScreen;
		protected EvilGuiLabel textLabel;
		
		protected float time;
		
		protected string _guiName = "GameOver";
		
		public JaltatoRetroViewState_GameOver(JaltatoRetroView parentGameView):base(parentGameView)
		{
		}
		
		public override void Initialize()
		{
			base.Initialize();
			
			ResourcesManager.Self.DestroyViewLevelPrefab();
			
			// The panel extends 4 px past each side and 20 px above the top of the screen; zorder
			// 1000 sets its draw order, and the label at 1001 is drawn over it.
			blackScreen = EvilGuiPanel.create(_guiName + ".blackScreen", -4, -20, Screen.width + 8, Screen.height + 20);
			
			blackScreen.setSkin("IntroFadeIn");
			blackScreen.setColor(new Color(0, 0, 0, 1));
			blackScreen.zorder = 1000;			
			
			textLabel = EvilGuiLabel.create(_guiName + ".label", Localization.Self.Get("Game Over"), 0, 0, null,
				EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
			textLabel.setSkin("karnivore64Middle");
			textLabel.setColor(new Color(1, 1, 1, 0));
			textLabel.setFontSize(48);
			textLabel.zorder = 1001;
			
			Easing.easeFloat(0, 1, 1, EasingType.InOutCubic).
				setOnEasingProgressFloat(delegate(Easing es, float val) { if(textLabel != null) { textLabel.setColor(new Color(1, 1, 1, val)); }})
					.setOnEasingComplete(delegate(){
						// This easing runs from 0 to 2 over two seconds, but only values above 1
						// change the label, so it stays opaque at first and then fades: at val 1.5
						// the alpha is 1 - 0.5 = 0.5.
						Easing.easeFloat(0, 2, 2, EasingType.InOutCubic).
							setOnEasingProgressFloat(delegate(Easing es, float val) { if(val > 1 && textLabel != null) { textLabel.setColor(new Color(1, 1, 1, 1 - (val-1))); }});
            		});
			
			
			EvilGui.instance().destroyGui( "LevelOutroTransition" );
		}
		
		public override void Update()
		{
			base.Update();
			time += Time.deltaTime;
			
			if(time > 1)
			{
				if(AccessibilityManager.currentKeyb.OnOk()
					|| InputProfileManager.Self.getButtonDown("Back")
					|| Input.GetKeyDown(KeyCode.Escape)
					|| time > 3)
				{
					logic.Change( new JaltatoRetroLogicState_SendScore(JaltatoRetroGame.current.logic) );
				}
			}
		}
		
		
		public override void Destroy ()
		{
			JaltatoRetro.JaltatoRetroViewState.GenericFadeIn();
			
			base.Destroy();	
			EvilGui.instance().destroyGui(_guiName);
		}
	}
}
