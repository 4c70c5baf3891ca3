/*
 * The player's ship. Update runs the base ship update unless god mode is on. It also turns a full
 * bomb charge into an extra bomb, up to the configured maximum. The charge and count attributes
 * are looked up on a frame where the charge is still unset, and no bomb logic runs on that frame.
 * DestroyShip ends the game when respawn mode is 0 or no lives remain. Otherwise it spends a life
 * and adds a health shield.
 */
using UnityEngine;
using telvaTro;

namespace JaltatoRetro
{
	public class PlayerLogicShip : GenericLogicShip
	{
		protected Player _player;
		protected AttributeLogic _bombCharge;
		protected AttributeLogic _bombNumber;

		public PlayerLogicShip()
		{
		}

		public Player player
		{
			set
			{
				_player = value;
				SetUpPlayer();
			}
			get
			{
				return _player;
			}
		}

		public virtual void SetUpPlayer()
		{
		}

		public override void Update()
		{
			if (!JaltatoRetroGame.GODMODE)
				base.Update();

			if (_bombCharge != null)
			{
				// The charge resets even when bombs are already at the cap. For example, with a
				// maximum charge of 100, a full bar is spent without adding a bomb.
				if (_bombCharge.floatValue >= _bombCharge.def.maxFloatValue)
				{
					_bombCharge.floatValue = _bombCharge.def.minFloatValue;
					if (_bombNumber.floatValue < JaltatoRetroDef.Self.Config.BombMaxNumber)
					{
						_bombNumber.floatValue++;
						if (shipDef.BombChargeAnimation != null)
							ShipGfxScript.CreateFromDef(view, shipDef.BombChargeAnimation);
						((PlayerViewShip)view).BombUp();
					}
				}
			}else
			{
				_bombCharge = attributes.GetAttribute("BombCharge");
				_bombNumber = attributes.GetAttribute("BombNumber");
			}
		}
		public override void DestroyShip()
		{
			if (JaltatoRetroOptions.currentDifficulty.RespawnMode == 0)
			{
				Release();
				JaltatoRetroGame.current.logic.LoseDo();
				DispatchOnDestroy();
			}else
			{
				AttributeLogic myLifes = attributes.GetAttribute("LifeNumber");
				myLifes.SubFloat(1);
				// Lives are checked after the subtraction. For example, 2 lives become 1, and the
				// ship survives with a shield.
				if (myLifes.floatValue >= 1)
				{
					DispatchOnDestroy();
					new ShieldLogic_Base("Shield_Health").AddToShip(this);
				}else
				{
					Release();
					JaltatoRetroGame.current.logic.LoseDo();
					DispatchOnDestroy();
				}
			}
		}

		public void Release()
		{
			DestroyAllComponents();
		}
	}

}
