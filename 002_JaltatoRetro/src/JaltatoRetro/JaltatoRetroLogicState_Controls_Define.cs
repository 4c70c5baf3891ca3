/*
 * Control-definition state whose Initialize and Update only call the base. DefineController
 * derives from it.
 */
using UnityEngine;
using telvaTro;
using telvaTro.States;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_Controls_Define : JaltatoRetroLogicState
	{
		public JaltatoRetroLogicState_Controls_Define(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){ }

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
