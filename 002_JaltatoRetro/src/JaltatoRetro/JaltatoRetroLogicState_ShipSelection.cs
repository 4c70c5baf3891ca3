/*
 * Ship selection state. Initialize makes sure a Player exists, releases the components of any
 * earlier ship, resets the player's global Points to zero and starts the music. ChangePlayerShip
 * stops and drops the current ship, then loads a new one from the named file. StartGame starts at
 * the level in LEVELNAME, or logs an error and starts the default new game when that name is
 * empty. BackToMainMenu goes to level selection.
 */
using UnityEngine;
using telvaTro;
using telvaTro.States;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState_ShipSelection : JaltatoRetroLogicState
	{
		public JaltatoRetroLogicState_ShipSelection(JaltatoRetroLogic parentGameLogic) : base(parentGameLogic){ }

		public override void Initialize()
		{
			if (_parentGamelogic.player == null)
			{
				_parentGamelogic.player = new Player();
			}

			if (_parentGamelogic.player == null)
			{
				Trace.LogError("Go back to PlayerCreation: Non player selected");
				Change(new JaltatoRetroLogicState_PlayerCreation(_parentGamelogic));
				return;
			}

			if (_parentGamelogic.player.ship != null)
			{
				_parentGamelogic.player.ship.Release();
			}


			base.Initialize();

			JaltatoRetroGame.current.logic.player.globalAttributes.GetAttribute("Points").floatValue = 0;

			JaltatoRetroAudio.Self.PlayMusic("dron_space3");
		}

		public override void Update()
		{
			base.Update();
		}

		public void ChangePlayerShip(string shipName)
		{

			if (_parentGamelogic.player.ship != null)
			{
				ApplicationManager.Stop(_parentGamelogic.player.ship);
				_parentGamelogic.player.ship = null;
			}



			_parentGamelogic.player.ship = GenericLogicShip.CreateFromFile<PlayerLogicShip>(shipName);


		}

		public void StartGame()
		{


			if (JaltatoRetroLogicState_Game.LEVELNAME != string.Empty)
				_parentGamelogic.NewGameSelectingLevelFromLEVELNAME();
			else
			{
				Trace.LogError("Level name not initialized");
				_parentGamelogic.NewGame();
			}


			
		}

		public override void Back()
		{
			base.Back();
		}

		public void BackToMainMenu()
		{
			Change(new JaltatoRetroLogicState_LevelSelection(_parentGamelogic));
		}
	}

}
