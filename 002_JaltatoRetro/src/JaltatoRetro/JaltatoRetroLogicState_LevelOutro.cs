/*
 * Shared end-of-level state for the win and lose outros. Initialize reads the level and match
 * Points before the level stats are added into the match stats. It then processes badges, clears
 * the event manager and logs the level's play time. Subclasses set JaltatoRetroBadgeLogic.WIN
 * first because badge checks read it.
 */
using UnityEngine;
using telvaTro;
using telvaTro.States;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_LevelOutro : JaltatoRetroLogicState
	{
		protected float ScoreToAdd;
		public float lastLevelPoints;
		public float lastGlobalPoints;

		public float currentAccuracyMul;
		public float currentPointByAccuracyMul;
		public float currentLevelTimeMul;
		public float currentPointByLevelTimeMul;
		public float currentUnscarredMul;
		public float currentPointByUnscarredMul;

		public JaltatoRetroLogicState_LevelOutro(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){ }

		public override void Initialize()
		{
			base.Initialize();
			lastLevelPoints = JaltatoRetroStats.Self.GetLevelStat("Points").floatValue;
			lastGlobalPoints = JaltatoRetroStats.Self.GetMatchStat("Points").floatValue; 
			JaltatoRetroStats.Self.ProcessBadges();
			JaltatoRetroStats.Self.DumpLevelStatsToMatchStatsAdding();
			telvaTro.Events.EventManager evMan = ApplicationManager.Services.Get<IEventManager>() as telvaTro.Events.EventManager;
			evMan.Clear();

			JaltatoRetroGame.current.logic.metrics.LevelPlayTime(JaltatoRetroLogicState_Game.LEVELNAME, LevelLogic.current.timeLine.time);
		}

		/// <summary>
		/// Does not call the base Update. This state and the win and lose outros, whose Update only
		/// calls this one, handle neither the back input nor a delayed change.
		/// </summary>
		public override void Update()
		{
		}
	}

}
