/*
 * Credits screen state. After base initialization it records a credits metric and starts the
 * credits music. Update only calls the base.
 */
using UnityEngine;
using telvaTro;
using telvaTro.States;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_Credits : JaltatoRetroLogicState
	{

		public JaltatoRetroLogicState_Credits(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic)
		{
		}
		
		public override void Initialize()
		{
			base.Initialize();


			JaltatoRetroGame.current.logic.metrics.Credits();
			JaltatoRetroAudio.Self.PlayMusic("Everything is just for a while");
		}

		public override void Update()
		{
			base.Update();
		}
	}

}
