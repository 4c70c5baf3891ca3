/*
 * Campaign selection state. GoToNewGame moves on to level selection. If an OnQuit subscriber
 * returns true, Back stops there; otherwise it returns to the main menu and runs the base Back.
 */
using UnityEngine;
using telvaTro;
using telvaTro.Events;
using telvaTro.States;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_MainMenu_CampaignSelection : JaltatoRetroLogicState
	{
		public delegate bool quitDelegate();
		public event quitDelegate OnQuit;

		public JaltatoRetroLogicState_MainMenu_CampaignSelection(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){}

		public override void Initialize()
		{
			base.Initialize();

			JaltatoRetroAudio.Self.PlayMusic("Finally On Earth FINAL 4");
		}

		public void GoToNewGame()
		{
			Change(new JaltatoRetroLogicState_LevelSelection(_parentGamelogic));
		}

		public override void Back()
		{
			if(OnQuit!=null && OnQuit())
				return;

			Change(new JaltatoRetroLogicState_MainMenu(_parentGamelogic));
			base.Back();
		}
	}

}
