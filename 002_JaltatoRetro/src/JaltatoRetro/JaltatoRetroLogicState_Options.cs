/*
 * Options screen state with no behavior of its own. Initialize and Update only call the base
 * versions.
 */
using UnityEngine;
using telvaTro;
using telvaTro.States;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_Options : JaltatoRetroLogicState
	{
		public JaltatoRetroLogicState_Options(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){}

		public override void Initialize()
		{
			base.Initialize();
		}

		public override void Update()
		{
			base.Update();
		}
	}

}
