/*
 * Gameplay state. Initialize requires the player to have a ship; without one it switches to ship
 * selection and stops there. It then clears the current chunk, builds the level from the XML named
 * by the static LEVELNAME, and zeroes the level Points and LifeUpCharge. Finally it logs the start
 * metric and enables mobile controls before the base setup. restart stops the running level and
 * repeats Initialize. Destroy disables mobile controls and stops the level.
 */
using UnityEngine;
using telvaTro;
using telvaTro.Events;
using telvaTro.States;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_Game : JaltatoRetroLogicState
	{
		protected LevelLogic _level;
		public LevelLogic level { get { return _level; } }

		/// <summary>
		/// Read by Initialize and the level outro, and checked against empty by ship selection
		/// before a game starts.
		/// </summary>
		public static string LEVELNAME = string.Empty;

		public JaltatoRetroLogicState_Game(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){}

		public JaltatoRetroLogicState_Game() : base(JaltatoRetroGame.current.logic) { }

		public override void Initialize()
		{
			if (_parentGamelogic.player.ship == null)
			{
				Trace.LogError("Go back to ShipSelection: Non ship selected");
				Change(new JaltatoRetroLogicState_ShipSelection(_parentGamelogic));
				return;
			}
			ChunkColliderScript.CurrentPlayerChunk = null;
			_level = LevelLogic.CreateFromXML(LEVELNAME);

			JaltatoRetroStats.Self.GetLevelStat("Points").floatValue = 0;
			JaltatoRetroStats.Self.GetLevelStat("LifeUpCharge").floatValue = 0;


			JaltatoRetroGame.current.logic.metrics.InitGame(LEVELNAME, JaltatoRetroGame.current.logic.player.ship.Def.ID);

			if (MobileControls.Self != null)
			{
				MobileControls.Self.enableControls();
			}
			base.Initialize();			
		}

		public void restart()
		{
			if (_level != null)
			{
				ApplicationManager.Stop(_level);
				_level = null;
			}
			Initialize();
		}

		public override void Update()
		{
			base.Update();
		}
		public override void Destroy()
		{
			if (MobileControls.Self != null)
			{
				MobileControls.Self.disableControls();
			}
			if (_level != null)
			{
				ApplicationManager.Stop(_level);
			}
			base.Destroy();
		}
		/// <summary>
		/// Left empty so the Back button and Escape have no effect during play.
		/// </summary>
		public override void Back()
		{
		}
	}

}
