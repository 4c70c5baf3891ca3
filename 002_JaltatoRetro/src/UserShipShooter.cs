/*
 * Turns the fire and bomb buttons into ship actions on each unpaused frame, following the
 * configured auto-fire option. After a pause, all firing is held until the accessibility keyboard
 * reports OK.
 */
using UnityEngine;

public class UserShipShooter : ShipScript
{
	protected JaltatoRetro.IJaltatoInputManager _input;
	protected bool _fireFlag = false;
	
	protected Vector3 _lastMoveVector = Vector3.zero;
	protected Vector3 _lastMoveDirection = Vector3.one;
	
	protected bool _downed = true;
	
	public override void Start()
	{
		base.Start();

		_input = ApplicationManager.Services.Get<JaltatoRetro.IJaltatoInputManager>() as JaltatoRetro.IJaltatoInputManager;
	}
	
	public override void Update()
	{
		 base.Update();
		
		if( JaltatoRetro.JaltatoRetroGame.current.paused )
		{
			_downed = false;
			return;
		}
		
		if( !_downed )
		{
			if( telvaTro.Accessibiliy.AccessibilityManager.currentKeyb.OnOk() )
			{
				_downed = true;
			}
			
			return;
		}
			
		if( _downed )
		{
			// AutoFireAlways fires every frame, and AutoFireOnKeyPressed fires on every frame the
			// button is held. Otherwise only one shot fires per press, and _fireFlag is reset when
			// the button is released.
			if( JaltatoRetro.JaltatoRetroDef.Self.Config.Options.AutoFireAlways.Value )
			{
				shipView.FireUpdate();
			}
			else 
				if( JaltatoRetro.JaltatoRetroDef.Self.Config.Options.AutoFireOnKeyPressed.Value )
			{
				if( _input.FireButtonPressed )
				{
					shipView.FireUpdate();
				}
				
				_fireFlag = true;			
			}
			else 
			{
				if( _input.FireButtonPressed )
				{
					if( !_fireFlag )
					{
						shipView.FireUpdate();
						_fireFlag = true;
					}
				}
				else
				{
					_fireFlag = false;
				}
			}
			
			// A bomb is requested on every frame the button is held, whatever the fire mode.
			if( _input.BombButtonPressed )
			{
				shipView.Bomb();
			}
		}
	}
}
