/*
 * Game-over state that records a game-over metric for the player's ship.
 */
using UnityEngine;
using telvaTro;
using telvaTro.States;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_GameOver : JaltatoRetroLogicState
	{

		public JaltatoRetroLogicState_GameOver(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic)
		{
		}
		
		public override void Initialize()
		{
			base.Initialize();


			// The match stats are added into the global stats before saving, so the finished match
			// is included in what is saved.
			JaltatoRetroStats.Self.DumpMatchStatsToGlobalStatsAdding();
			JaltatoRetroStats.Self.SaveGlobalStats();

			JaltatoRetroGame.current.logic.metrics.GameOver(JaltatoRetroGame.current.logic.player.ship.Def.ID);
		}

		public override void Update()
		{
			base.Update();
		}
	}

}
