/*
 * Won-level outro. WIN is set before the base Initialize so badge checks see the win, then the
 * success sound, music and win metric follow. Destroy saves the power-up state under the static
 * NEXTLEVELNAME and carries the ship attributes over to the next level.
 */
using UnityEngine;
using telvaTro;
using telvaTro.Events;
using telvaTro.States;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_LevelOutro_Win : JaltatoRetroLogicState_LevelOutro
	{
		public static string NEXTLEVELNAME = string.Empty;
		public static string NEXTSTATENAME = string.Empty;

		public JaltatoRetroLogicState_LevelOutro_Win(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){ }

		public override void Initialize()
		{
			JaltatoRetroBadgeLogic.WIN = true;
			base.Initialize();

      JaltatoRetroAudio.Self.PlaySound("v_missionaccomplished");

			JaltatoRetroAudio.Self.PlayMusic("spinoff_long");

			JaltatoRetroGame.current.logic.metrics.PlayerWinsLevel(JaltatoRetroGame.current.logic.player.ship.Def.ID);
		}

		public override void Update()
		{
			base.Update();
		}

		public override void Destroy()
		{
			JaltatoRetroStats.Self.SavePowerUpState(NEXTLEVELNAME);
			JaltatoRetroStats.Self.SetUpPlayerShipAttributesForNextLevel();
			base.Destroy();
		}
	}
}
