/*
 * Score-sending state whose Initialize and Destroy only call the base. It leaves Update to the
 * base.
 */
using UnityEngine;
using telvaTro;
using telvaTro.Events;
using telvaTro.States;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_SendScore : JaltatoRetroLogicState
	{
		public JaltatoRetroLogicState_SendScore(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){ }

		public override void Initialize()
		{
			base.Initialize();
		}

		public override void Destroy()
		{
			base.Destroy();
		}
	}
}
