/*
 * Level selection state with a cancelable Back. If an OnQuit subscriber returns true, Back stops
 * there. Otherwise it goes to campaign selection, then plays the back sound and fires OnBack.
 */
using UnityEngine;
using telvaTro;
using telvaTro.Events;
using telvaTro.States;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_LevelSelection : JaltatoRetroLogicState
	{
		public delegate bool quitDelegate();
		public event quitDelegate OnQuit;

		public JaltatoRetroLogicState_LevelSelection(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){}

		public override void Initialize()
		{
			base.Initialize();

			JaltatoRetroAudio.Self.PlayMusic("Finally On Earth FINAL 4");
		}

		public override void Update()
		{
			base.Update();
		}

		public override void Back()
		{
			if(OnQuit!=null && OnQuit())
				return;

			Change(new JaltatoRetroLogicState_MainMenu_CampaignSelection(_parentGamelogic));
			base.Back();

		}
	}

}
