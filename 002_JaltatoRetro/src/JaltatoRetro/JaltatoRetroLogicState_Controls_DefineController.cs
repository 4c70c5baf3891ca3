/*
 * Controller variant of the control-definition state. It differs only by type and inherits all
 * behavior.
 */
using UnityEngine;
using telvaTro;
using telvaTro.States;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_Controls_DefineController : JaltatoRetroLogicState_Controls_Define
	{
		public JaltatoRetroLogicState_Controls_DefineController(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){ }
	}

}
