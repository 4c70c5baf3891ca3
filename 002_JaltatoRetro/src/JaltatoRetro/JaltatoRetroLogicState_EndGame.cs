/*
 * End-of-game state. On initialization it records an end-game metric and switches the music.
 * Otherwise it behaves as the base state.
 */
using UnityEngine;
using telvaTro;
using telvaTro.Events;
using telvaTro.States;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_EndGame : JaltatoRetroLogicState
	{

		public JaltatoRetroLogicState_EndGame(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic)
		{
		}
		
		public override void Initialize()
		{
			base.Initialize();

			JaltatoRetroGame.current.logic.metrics.EndGame();
			JaltatoRetroAudio.Self.PlayMusic("Outer space pilot");
		}

		public override void Update()
		{
			base.Update();
		}
	}

}
