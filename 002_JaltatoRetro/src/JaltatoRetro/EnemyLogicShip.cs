/*
 * Enemy ship logic on top of GenericLogicShip, with death spread over two updates. When Health
 * reaches zero, the base Update calls the ShipDeath override here. That override credits points,
 * life-up charge and bomb charge, applies on-destroy modifiers to the player, writes DEATH and
 * sets _toDestroy. The next Update sees the flag and runs the base ShipDeath, which logs metrics
 * and destroys the ship.
 */
using UnityEngine;
using telvaTro.XMLScript;
using telvaTro.Processes;
using telvaTro.Events;


namespace JaltatoRetro
{
	public class EnemyLogicShip : GenericLogicShip
	{
		//--------------
		// protected populated at Intitialize method
		//--------------
		protected bool _toDestroy;
		protected IEventManager _eventManager = ApplicationManager.Services.Get<IEventManager>() as IEventManager;

		//--------------
		// Unity methods
		//--------------
		public override void Update()
		{
			//---- destoy the ship if marked for destroy ----
			if(_toDestroy)
			{
				// if the explosion's animation and graphic effects are needed, here is the place to add that
				base.ShipDeath();
				_toDestroy = false;
			}
			else
			{
			    base.Update();
			}
			
			
		}

		public override void ShipDeath()
		{
			PlayerLogicShip player = JaltatoRetroGame.current.logic.player.ship;

			AttributeLogic stats   = JaltatoRetroStats.Self.GetLevelStat("Points");
            AttributeLogic lifeUps = JaltatoRetroStats.Self.GetLevelStat("LifeUpCharge");
			float deltaPoints  = attributes.GetAttribute("PointsOnDestroy").floatValue;
			float mulPoints    = player.attributes.GetAttribute("PointsMultiplier").floatValue;

            // The multiplier is offset by one, so 0 means plain points: PointsOnDestroy 100 with
            // PointsMultiplier 2 gives 300.
            float totalValue = deltaPoints * (mulPoints + 1);
            stats.floatValue += totalValue;

            // Survival levels still score but never fill the life-up charge.
            if (!LevelLogic.current.levelDef.Survival)
            {
                lifeUps.floatValue += totalValue;
            }

			//---- apply ondestroy attribute modifiers to the player
			AttributeModifierGroupDef activatedPowerUps = shipDef.GetAttributeModifiersGroupByID(AttributeModifierDef.ONDESTROY_DIFFERENT_TAG);
			if(activatedPowerUps!=null)
			{
				foreach(AttributeModifierDef modifierDef in activatedPowerUps.attributeModifierList)
				{
					AttributeModifier_Base modifier = new AttributeModifier_Base(modifierDef);
					modifier.AddToShip(player);
				}
			}
			
			//---- display points
			ShowPoints(deltaPoints, mulPoints+1);
			
			//---- play bomb charge
			AddBombChargeToPlayer(totalValue);

			//---- update once up
			if (lifeUps.floatValue > JaltatoRetroOptions.currentDifficulty.LifeUpPointsNumberTrigger)
			{
                // Passing the difficulty trigger (strictly greater) grants one life and resets the
                // charge to 0, dropping any excess over the trigger.
                AttributeLogic lifeNumber = JaltatoRetroStats.Self.GetLevelStat("LifeNumber");
				lifeNumber.floatValue += 1;
                lifeUps.floatValue = 0;
                JaltatoRetroAudio.Self.PlaySound("v_oneup");
			}
			
			// Read by IsDead and handled by the next Update.
			_toDestroy = true;

			_eventManager.WriteEvent(this, "DEATH");
			// The next Update takes the _toDestroy branch and skips base.Update, so the current
			// state's script runs here once, after DEATH is written.
			if(StateManager != null && StateManager.Current != null && StateManager.Current is StateScriptableObjectState)
			{
				Script script = ((StateScriptableObjectState)StateManager.Current).ScriptInstance;
				if(script!=null)
				{
					script.Update();
				}
			}
		}

        public bool IsDead()
        {
            return _toDestroy;
        }

		//--------------
		// public methods - XMLScript and Logic methods
		//--------------
		public void AddBombChargeToPlayer(float deltaPoints)
		{
			PlayerLogicShip player = JaltatoRetroGame.current.logic.player.ship;
			AttributeLogic bombCharge = player.attributes.GetAttribute("BombCharge");
			AttributeLogic bombNumber = player.attributes.GetAttribute("BombNumber");
			
			//bombCharge budget
			float deltaBombCharge = deltaPoints * JaltatoRetroDef.Self.Config.BombChargeOnPointMultiplier;


			//---bomb number affects bombcharge in reverse
			float bombNumberValue = (bombNumber.floatValue*JaltatoRetroDef.Self.Config.BombChargeOnNumberOfBomb)+1;
			// Charge shrinks as bombs are held: 300 points at multiplier 0.1 gives 30; with 2
			// bombs and factor 0.5 the divisor is 2, adding 15. With no bombs the divisor is 1.
			float finalBombCharge = deltaBombCharge/bombNumberValue;

			//---add bombcharge
			bombCharge.floatValue += finalBombCharge;
		}


		public GenericLogicShip GetFormationShipLogic(string index)
		{
			// Throws if the parent is not a WaveLogic or if index is not an integer.
			WaveLogic waveLogic = (WaveLogic) base.Parent;
			GenericLogicShip shipLogic = waveLogic.shipLogics[int.Parse(index)];
			return shipLogic;
		}
		
		public void AddAttributeToMyFormationShip(string index, string attributeName, string val)
		{
			GenericLogicShip shipLogic = GetFormationShipLogic(index);

            if (shipLogic != null)
            {
                shipLogic.attributes.GetAttribute(attributeName).AddFloat(float.Parse(val));
            }
		}
	}
}
