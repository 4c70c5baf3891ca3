/*
 * Lost-level outro. It clears WIN before the base Initialize, so badges that need a win fail. It
 * then plays the failure sound and music and logs the defeat. Destroy prepares the ship attributes
 * for the next level after a loss and rebuilds the ship's components before the base teardown.
 */
using UnityEngine;
using telvaTro;
using telvaTro.Events;
using telvaTro.States;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_LevelOutro_Lose : JaltatoRetroLogicState_LevelOutro
	{
		private AttributeLogic _lifes;

		public JaltatoRetroLogicState_LevelOutro_Lose(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){ }

		public override void Initialize()
		{
			JaltatoRetroBadgeLogic.WIN = false;
			base.Initialize();

      JaltatoRetroAudio.Self.PlaySound("v_missionfailed");

			JaltatoRetroAudio.Self.PlayMusic("spinoff_long");

			JaltatoRetroGame.current.logic.metrics.PlayerDefeatLevel(JaltatoRetroGame.current.logic.player.ship.Def.ID);
		}

		public override void Update()
		{
			base.Update();
		}

		public override void Destroy()
		{
			JaltatoRetroStats.Self.SetUpPlayerShipAttributesForNextLevelOnLose();
			JaltatoRetroGame.current.logic.player.ship.SetupDefComponents();

			base.Destroy();
		}

	}
}
