/*
 * Preloader state that writes a trace line every frame after the base Update. Back input and
 * delayed changes still run.
 */
using UnityEngine;
using telvaTro;
using telvaTro.States;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_PreLoader : JaltatoRetroLogicState
	{
		public JaltatoRetroLogicState_PreLoader(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){ }

		public override void Initialize()
		{
			base.Initialize();
		}

		public override void Update()
		{
			base.Update();
			Trace.Log("PreLoader");
		}
	}

}
