/*
 * Level intro state. It starts the intro music and overrides Back with an empty body, so the back
 * input cannot leave the intro.
 */
using UnityEngine;
using telvaTro;
using telvaTro.States;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_LevelIntro : JaltatoRetroLogicState
	{
		public JaltatoRetroLogicState_LevelIntro(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){ }
		
		public override void Initialize()
		{
			base.Initialize();

			JaltatoRetroAudio.Self.PlayMusic("drone_con_blip");
		}

		public override void Update()
		{
			base.Update();
		}
		public override void Back(){}
	}

}
