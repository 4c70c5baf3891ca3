/*
 * Moves the player ship from input each frame and records movement statistics. Update builds a
 * move vector from input, which includes a hyperspeed boost after sustained forward thrust. It
 * then damps that vector under external force and collision bounce, applies any edge bounce,
 * translates the ship, clamps it to the level's game area and passes the speeds to the player
 * view. Bounce and ExtraForce are the entry points for pushes from outside, and DirectionSwitch
 * runs on the input's change-direction event. Odometer and top-speed totals are sent to level
 * stats when the object is destroyed.
 */
using UnityEngine;

public class UserShipMover : ShipScript, IMover
{
	protected JaltatoRetro.IJaltatoInputManager _input;

	/// <summary>
	/// Set in Start to the most recently started instance.
	/// </summary>
	public static UserShipMover current;

	public bool extraSpeedOn = false;
	
	public Vector3 directionVector;
	public Vector3 bounceVector;
	
	/// <summary>
	/// A screen-space window in pixels, from 14% to 99% of the screen width; innerEdgesReal eases
	/// toward the mirrored window when the ship faces left.
	/// </summary>
	public Vector2 innerEdges;
	public Vector2 innerEdgesReal;
	public Vector3 targetWindow;

	protected GameObject _boxCollider;
	public int nFlips = 0;
	public float maxReachedSpeedX = 0f;
	
	private float _collisionBounce = 0f;
	private Vector3 _bounceVector = Vector3.zero;


	protected Vector3 _lastMoveVector = Vector3.zero;
	protected Vector3 _lastMoveDirection = Vector3.one;
	protected float _shipIntroTime = 0;
	protected GameObject _shipIntroTarget;
	
	protected Vector3 _lastPosition = Vector3.zero;
	protected Vector3 _lastDeltaPosition = Vector3.zero;
	
	public Vector3 moveVector = Vector3.zero;
	protected Vector3 moveDirection = Vector3.one;
	
	public JaltatoRetro.PlayerViewShip playerShipView
	{ 
		get{ return (JaltatoRetro.PlayerViewShip)_shipView; }
	}

	public Vector3 lastPosition
	{
		get{ return _lastPosition; }
	}

	public Vector3 lastDeltaPosition
	{
		get{ return _lastDeltaPosition; }
	}

	protected Vector3 _extraVector = Vector3.zero;

	public bool flipFlag = true;

	public Vector2 totalVector = Vector3.zero;


	public Vector2 SpeedVector
	{
		get
		{
			// Swaps the components back, because moveVector.x carries vertical movement and .y
			// carries horizontal movement.
			return new Vector2(moveVector.y, moveVector.x);
		}
	}
	
	public override void Start()
	{
		base.Start();
		
		_input = ApplicationManager.Services.Get<JaltatoRetro.IJaltatoInputManager>() as JaltatoRetro.IJaltatoInputManager;
		_input.OnChangeDirection += hChangeDirection;

		// On a 1000-pixel-wide screen this window is (140, 990).
		innerEdges = new Vector2(0.14f, 0.99f) * Screen.width;
		innerEdgesReal = innerEdges;
		
		current = this;
		
		gameObject.AddComponent<EngineParticlesScript>().shipView = shipView;
	}
	
	public override void Update()
	{
		if( JaltatoRetro.JaltatoRetroGame.current.paused ) return;
		
		// Saved before any movement, so _lastDeltaPosition covers everything the ship moved this
		// frame, including the extra-force translation.
		_lastPosition = transform.position;

		
		moveVector = GetInputMoveVector();
		
		// The external push decays toward zero at a rate of 3 per second.
		_extraVector = Vector3.Lerp(_extraVector, Vector3.zero, 3f*Time.deltaTime);
		
		float mag = _extraVector.magnitude;

		// A strong push, magnitude 1 or more, shrinks the player's own input by mag × 10, so a
		// push of magnitude 2 divides it by 20; pushes of 0.1 or less have no effect.
		if( mag > 0.1f )
		{
			if( mag >= 1f )
			{
				moveVector /= mag*10f;
			}
			
			transform.Translate(_extraVector * 10f * Time.deltaTime);
		}
		
		// During a collision bounce, input is cut to a quarter and the bounce is added, with
		// bounce x going to moveVector.x and bounce z to moveVector.y. The strength then loses a
		// tenth of itself plus deltaTime/10 each frame, so 0.5 drops to about 0.45 after one 60
		// fps frame.
		if( _collisionBounce > 0 )
		{
			moveVector /= 4f;
			moveVector += new Vector3( _bounceVector.x * _collisionBounce, _bounceVector.z * _collisionBounce, 0 );
			_collisionBounce -= _collisionBounce /10f + Time.deltaTime/10f;
		}

		// A zero component keeps its previous sign, so the direction stays defined while the ship
		// is idle.
		moveDirection = new Vector3(moveVector.x == 0 ? _lastMoveDirection.x : Mathf.Sign(moveVector.x),
		                            moveVector.y == 0 ? _lastMoveDirection.y : Mathf.Sign(moveVector.y),
		                            moveVector.z == 0 ? _lastMoveDirection.z : Mathf.Sign(moveVector.z));

		// Runs after the direction is computed, so an active edge bounce overrides both
		// moveVector.y and moveDirection.y.
		EdgeBounceUpdate();
		
		// Translate works in local space: moveVector.y drives local x and moveVector.x drives
		// local z.
		transform.Translate(moveVector.y, 0f, moveVector.x);

		// Clamp first checks for an overshoot to start an edge bounce and then pulls the ship back
		// inside the area; the next frame's EdgeBounceUpdate carries the bounce on.
		Clamp();
		
		playerShipView.SetVerticalSpeed(moveVector.x);
		playerShipView.SetHorizontalSpeed(moveVector.y);

		_lastMoveDirection = moveDirection;
		_lastMoveVector = moveVector;
		
		_lastDeltaPosition = transform.position - _lastPosition;

		float curr_speed_x = Mathf.Abs(_lastDeltaPosition.x);
		totalVector.x += curr_speed_x;
		totalVector.y += Mathf.Abs(_lastDeltaPosition.z);

		// Converts the per-frame x distance to units per second; 0.2 units in a 1/60 s frame gives
		// 12 units/s.
		curr_speed_x = curr_speed_x * (1f/Time.deltaTime);

		if( maxReachedSpeedX < curr_speed_x )
			maxReachedSpeedX = curr_speed_x;
			
	}


	private float hyperSpeedStartTime = 1.5f;
	private float hyperSpeedThrustThresold = .5f;
	
	private float hyperSpeedAcceleration = 10f;
	private float hyperSpeedDeceleration = 2f;
	private float maxExtraSpeed = 50f;
	
	float frontTime = 0;
	float extraSpeed = 0f;
	
	Vector3 extraSpeedVect = Vector3.zero;
	
	protected Vector3 GetInputMoveVector ()
	{
		// The hyperspeed tuning is re-read from the ship logic every frame, so any change there
		// takes effect at once; the thrust threshold is not re-read.
		maxExtraSpeed = shipView.logic.hyperSpeedMax;
		hyperSpeedStartTime = shipView.logic.hyperSpeedStartTime;
		hyperSpeedAcceleration = shipView.logic.hyperSpeedAcceleration;
		hyperSpeedDeceleration = shipView.logic.hyperSpeedDeceleration;
		
		Vector3 moveVector = _input.MoveVector;
		
		// Thrust counts as forward only when input along the facing direction is above the
		// threshold; any frame below it resets the timer.
		if( moveVector.y * shipView.horizontalDirection > hyperSpeedThrustThresold )
		{
			frontTime+= Time.deltaTime;
		}
		else
		{
			frontTime = 0f;
		}
		
		// Once forward thrust has lasted longer than the start time, the boost grows by
		// acceleration × deltaTime each frame in the facing direction; otherwise it eases back
		// toward zero.
		if( frontTime > hyperSpeedStartTime )
		{
			extraSpeedVect+= new Vector3(0f,hyperSpeedAcceleration*Time.deltaTime*shipView.horizontalDirection,0f);
			extraSpeedOn = shipView.extraSpeedOn = true;
		}
		else
		{
			extraSpeedVect = Vector3.Lerp(extraSpeedVect, Vector3.zero, Time.deltaTime*hyperSpeedDeceleration);
			extraSpeedOn = shipView.extraSpeedOn = false;
		}
		
		// Caps the boost at ±hyperSpeedMax on its y component.
		extraSpeedVect = new Vector3(0f,Mathf.Clamp(extraSpeedVect.y, -maxExtraSpeed, maxExtraSpeed), 0f);
		float speed = shipView.logic.speed * Time.deltaTime;

		Vector3 moveVect = moveVector * speed;
		// Input is scaled by speed × deltaTime and the boost by deltaTime alone, so both become
		// per-frame distances.
		return moveVect + (extraSpeedVect*Time.deltaTime);
	}
	
	#region Mover Impelemtation ########
	
	
	public void Bounce(Vector3 bounceVector)
	{
		// A bounce already in progress keeps its strength and only takes the new direction.
		if( _collisionBounce <= 0 ) _collisionBounce = 0.5f;
		_bounceVector = bounceVector;
	} 
	
	public void ExtraForce(Vector3 extraForce)
	{
		// The force is scaled by 4 and the total push capped at magnitude 4; two pushes of 0.6 in
		// the same direction give 2.4, then 4.8, which is clamped to 4.
		extraForce *= 4f;
		_extraVector += extraForce;
		_extraVector = Vector3.ClampMagnitude(_extraVector, 4f);
	} 
	
	#endregion ########
	
	protected void Clamp()
	{
		Rect rect = JaltatoRetro.LevelView.current.gameArea;
		
		EdgeBounceDetection(rect);
		
		// Height is forced to 0, and x and z are kept inside the game-area rect, whose y and
		// height map to world z.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, rect.x, rect.x + rect.width),
		                                 
		                                 0,
		                                 
		                                 Mathf.Clamp(transform.position.z, rect.y, rect.y + rect.height));
		
		targetWindow = innerEdges;
		
		// Facing left mirrors the window, so (140, 990) on a 1000-pixel screen becomes (10, 860).
		if( shipView.horizontalDirection < 0 )
		{
			targetWindow = new Vector3( Screen.width - innerEdges.y , Screen.width - innerEdges.x );
		}
		
		innerEdgesReal = Vector2.Lerp( innerEdgesReal, targetWindow, 2f * Time.deltaTime);
		
	}
	
	public void DirectionSwitch()
	{
		// While flipFlag is false, direction-change input is ignored.
		if(!flipFlag) return;
		moveDirection.y = moveDirection.y * -1;
		
		playerShipView.ChangeDirection(playerShipView.horizontalDirection * -1);
		
		// A flip adds a push of half the current movement, with the components swapped back into
		// world x/z order.
		ExtraForce(new Vector3(moveVector.y, 0, moveVector.x) * 0.5f);

		JaltatoRetro.JaltatoRetroStats.Self.LevelStatAdd("PlayerFlipCount", 1);
	}

	protected float _edgeBounce = 1f;
	protected bool _bounceFromRight = false;
	protected bool _bounceFromLeft = false;

	protected void EdgeBounceDetection(Rect rect)
	{
		// Crossing the left edge turns the ship to face right and starts a bounce that sets
		// moveVector.y to 0.8, falling by deltaTime; crossing the right edge does the mirror image
		// with -0.8.
		if( transform.position.x < rect.x )
		{
			playerShipView.ChangeDirection(1);
			_edgeBounce = 0.8f;
			_bounceFromRight = true;
		}

		// right
		if( transform.position.x > rect.x + rect.width )
		{
			playerShipView.ChangeDirection(-1);
			_edgeBounce = -0.8f;
			_bounceFromLeft = true;
		}

	}

	protected void EdgeBounceUpdate()
	{
		// Drives horizontal speed from the decaying _edgeBounce; starting from 0.8 this lasts
		// about 0.8 s, and the flag clears once the value goes negative. Only one bounce is
		// applied per frame, and the _bounceFromRight bounce is checked first.
		if( _bounceFromRight )
		{
			if( _edgeBounce < 0 )
			{
				_edgeBounce = 0f;
				_bounceFromRight = false;
			}
			else
			{
				moveVector.y = _edgeBounce;
				_edgeBounce -= Time.deltaTime;
				_lastMoveDirection.y = moveDirection.y = 1;
			}

			return;
		}

		if( _bounceFromLeft )
		{
			if( _edgeBounce > 0 )
			{
				_edgeBounce = 0f;
				_bounceFromLeft = false;
			}
			else
			{
				moveVector.y = _edgeBounce;
				_edgeBounce += Time.deltaTime;
				_lastMoveDirection.y = moveDirection.y = -1;
			}

			return;
		}
	}

	public void ObstacleBounce ()
	{
		// An obstacle hit reverses the facing and starts the same bounce as reaching an edge.
		if( playerShipView.horizontalDirection < 0 )
		{
			playerShipView.ChangeDirection(1);
			_edgeBounce = 0.8f;
			_bounceFromRight = true;
		}
		else		
		{
			playerShipView.ChangeDirection(-1);
			_edgeBounce = -0.8f;
			_bounceFromLeft = true;
		}
	}

	public void hChangeDirection()
	{
		DirectionSwitch();
	}
	
	public override void Destroy ()
	{
		// Unsubscribes so the input manager no longer calls into this mover after it is destroyed.
		_input.OnChangeDirection -= hChangeDirection;
		base.Destroy();
	}

	public void OnDestroy()
	{
		// These totals are summed over every frame the mover ran.
		JaltatoRetro.JaltatoRetroStats.Self.LevelStatAdd("PlayerOdometerX", totalVector.x);
		JaltatoRetro.JaltatoRetroStats.Self.LevelStatAdd("PlayerOdometerY", totalVector.y);
		JaltatoRetro.JaltatoRetroStats.Self.LevelStatAdd("PlayerMaxSpeed", maxReachedSpeedX);
	}

	public void Collided(Collider otherCollider)
	{

	}
	public void DrawX(Vector3 origin, Color color)
	{

	}
}
