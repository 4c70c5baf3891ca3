/*
 * Main menu state. GoToOptions switches to the PlayerCreation state, and GoToCredits opens the
 * credits state. Back neither changes state nor plays the back sound. It only raises OnQuit, so
 * its subscribers decide what happens.
 */
using UnityEngine;
using telvaTro;
using telvaTro.Events;
using telvaTro.States;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_MainMenu : JaltatoRetroLogicState
	{
		public delegate void MainMenuEvent();
		public event MainMenuEvent OnQuit;

		public JaltatoRetroLogicState_MainMenu(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){}

		public override void Initialize()
		{
			base.Initialize();

			JaltatoRetroAudio.Self.PlayMusic("Finally On Earth FINAL 4");
		}

		public override void Update()
		{
			base.Update();
		}

		public void GoToOptions()
		{
			Change(new JaltatoRetroLogicState_PlayerCreation(_parentGamelogic));
		}

		public void GoToCredits()
		{
			Change(new JaltatoRetroLogicState_Credits(_parentGamelogic));
		}

		public override void Back()
		{
			if(OnQuit!=null)
				OnQuit();
		}
	}

}
