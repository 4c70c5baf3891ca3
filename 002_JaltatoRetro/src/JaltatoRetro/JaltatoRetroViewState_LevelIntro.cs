using System;

using UnityEngine;

using telvaTro;

namespace JaltatoRetro
{
	/// <summary>
	/// Shows the title of the level and its intro.
	/// All taken from the appropiate LevelDef
	/// </summary>
	public class JaltatoRetroViewState_LevelIntro : JaltatoRetroViewState
	{	
		
		protected TextMesh _titleTextMesh;		
		
		protected IntroView _introView;
		
		private int frame;
			
		public JaltatoRetroViewState_LevelIntro (JaltatoRetroView parentGameView) : base(parentGameView)
		{
		}
		
		public override void Initialize ()
		{			
			base.Initialize ();	
			

			//Load level header
			String title = JaltatoRetroDef.Self.GetLevelDef(JaltatoRetroLogicState_Game.LEVELNAME).Title;
			// The level def stores a localization key, not display text.
			title= Localization.Self.Get(title);
			
			
			//Set up GameObjects for the texts
			GameObject titleTextMeshGo = GameObject.Find("LevelNameText");
			_titleTextMesh = titleTextMeshGo.GetComponent<TextMesh>();
			_titleTextMesh.text = title;
			
			
			//Fade in
			QuadFaderScript fadeIn = QuadFaderScript.CreateFadeIn();
			fadeIn.color = Color.white;
			fadeIn.maxAlpha = 0.5f;
			
			//Load Intro and set up the delegate for when it ends
			String introName = JaltatoRetroDef.Self.GetLevelDef(JaltatoRetroLogicState_Game.LEVELNAME).IntroFileName;
			_introView = IntroView.CreateFromFile( introName );
			_introView.OnEnd += hIntroEnd;
		}
		
		public override void Update ()
		{
			base.Update ();
			_introView.Update ();
			frame ++;
			// The transition GUIs of the previous screens are destroyed on the second frame so
			// they cover the scene until it has rendered.
			if(frame == 2)
			{
				EvilGui.instance().destroyGui( "ShipSelectionTransition" );
				EvilGui.instance().destroyGui( "LevelOutroTransition" );
			}
		}
		
		public override void Destroy ()
		{
			//Destroy IO
			_introView.DestroyAll();
			
			base.Destroy ();
		}
		
		public void hIntroEnd()
		{
			// Called for its side effect so the fade-in exists before the game state subscribes to
			// it.
			GUIGameFadeInScript.Get();
			logic.Change(typeof(JaltatoRetroLogicState_Game));
		}
		
	}
}
