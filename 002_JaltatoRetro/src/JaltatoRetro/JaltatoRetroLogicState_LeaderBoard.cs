/*
 * Leaderboard screen state. Back returns to the main menu, then runs the base Back for the back
 * sound and the OnBack listeners.
 */
using UnityEngine;
using telvaTro;
using telvaTro.States;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_LeaderBoard : JaltatoRetroLogicState
	{

		public JaltatoRetroLogicState_LeaderBoard(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic)
		{

		}
		
		public override void Initialize()
		{
			base.Initialize();


		}

		public override void Update()
		{
			base.Update();
		}

		public override void Back()
		{
			Change(new JaltatoRetroLogicState_MainMenu(_parentGamelogic));
			base.Back();

		}
	}

}
