/*
 * Player creation state. Initialize creates a Player if the parent logic has none, and
 * GoToShipSelection moves on. GetPreviousState returns this state's own predecessor, so ship
 * selection links back past player creation.
 */
using UnityEngine;
using telvaTro;
using telvaTro.Events;
using telvaTro.States;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_PlayerCreation : JaltatoRetroLogicState
	{
		public JaltatoRetroLogicState_PlayerCreation(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){ }

		public override void Initialize()
		{
			base.Initialize();

			if (_parentGamelogic.player == null)
			{
				_parentGamelogic.player = new Player();
			}
		}

		public override void Update()
		{
			base.Update();
		}

		public void GoToShipSelection()
		{
			Change(new JaltatoRetroLogicState_ShipSelection(_parentGamelogic));
		}

		public override JaltatoRetroLogicState GetPreviousState()
		{
			return _previousState;
		}
	}

}
