/*
 * Moves a ship along x until it comes within distanceFromPlayer in x of the wave's shared
 * mainStart, or of the player if none is set. It then slides in a straight line by (deltaX, 0,
 * deltaY) at ship speed and after that continues along x until the state is reset.
 * onChangeDirection resets the state and negates both deltas, so the next slide is mirrored. Start
 * reads the attributes after base.Start, and Update runs base.Update before Move.
 */
using UnityEngine;

/// <summary>
/// CPUMover_LinearAndDiagonal2 uses harmonic movement for couloir paths
/// </summary>
public class CPUMover_LinearAndDiagonal2 : CPUMover
{
	public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);
	
	public int stateID;
	public float originalY;
	
	/// <summary>
	/// These are defaults that Start replaces from the attributes. There, DistanceFromPlayer falls
	/// back to 50.
	/// </summary>
	public float distanceFromPlayer = 40;
	public float deltaX = 50;
	public float deltaY = 50;
	
	/// <summary>
	/// Time spent in the slide so far and the slide's total duration.
	/// </summary>
	private float elapsed,moveTime;
	/// <summary>
	/// First holds the full offset, then the velocity per second.
	/// </summary>
	private Vector3 deltas;
	private Vector3 startingPos;
	
	/**********************************************************/	
	public override void Start ()
	{
		base.Start();
		gameObject.transform.rotation = (formation.horizontalDirection == 1 ) ? ROTATION_RIGHT : ROTATION_LEFT;
		
		distanceFromPlayer = formation.attributes.GetFloat("DistanceFromPlayer", 50);
		deltaX = formation.attributes.GetFloat("DeltaX", 50);
		deltaY = formation.attributes.GetFloat("DeltaY", 50);
	}
	/**********************************************************/
	public override void Update()
	{
        if (JaltatoRetro.JaltatoRetroGame.current.paused) return;

		base.Update();
		Move();
	}
	
	/**********************************************************/
	protected virtual void Move()
	{
        if (JaltatoRetro.PlayerViewShip.current.shipGameObject == null) return;

        Transform playerTransform = JaltatoRetro.PlayerViewShip.current.shipGameObject.transform;
		
		float xMovement = formation.shipView.logic.speed*Time.deltaTime*formation.horizontalDirection;
		float dist = 0;
		
		// Distance is measured to the player until some ship of the wave records mainStart, then
		// to that shared point.
		if(formation.wave.mainStart == Vector3.zero)
			dist = Mathf.Abs(gameObject.transform.position.x - playerTransform.position.x);
		else
			dist = Mathf.Abs(gameObject.transform.position.x - formation.wave.mainStart.x );
		
		switch(stateID)
		{
			case 0:			
				gameObject.transform.position = new Vector3( gameObject.transform.position.x + xMovement, gameObject.transform.position.y, gameObject.transform.position.z );

				if(dist <= distanceFromPlayer)			
				{				
					if(formation.wave.mainStart == Vector3.zero)
						formation.wave.mainStart = playerTransform.position;
					
					startingPos = gameObject.transform.position;
					deltas = new Vector3(deltaX , 0 , deltaY);
					
					stateID = 1;
					
					elapsed=0;
					// With deltaX 30 and deltaY 40 the offset is 50. At speed 25 moveTime is 2
					// seconds and deltas becomes (15, 0, 20) per second.
					moveTime = deltas.magnitude / formation.shipView.logic.speed;
					deltas = deltas / moveTime;
				}
				
				break;
			
			case 1:
				elapsed += Time.deltaTime;
			
				if( elapsed < moveTime ) 
					gameObject.transform.position = (startingPos+deltas*elapsed); 
				else
				{
					// Rest is zero or positive, the overshoot of the last frame, and is turned
					// into x movement so that the time past the end is not lost.
					float rest = elapsed - moveTime;
					// Snaps to the exact end of the offset before adding the leftover x motion.
					gameObject.transform.position = startingPos+new Vector3(deltaX , 0 , deltaY);
					float restX = formation.shipView.logic.speed*rest*formation.horizontalDirection;				
					gameObject.transform.position = new Vector3( gameObject.transform.position.x + restX, gameObject.transform.position.y, gameObject.transform.position.z );
					stateID = 2;
				}
				break;
				
			case 2:
				// Only onChangeDirection returns the ship from this state to 0.
				gameObject.transform.position = new Vector3( gameObject.transform.position.x + xMovement, gameObject.transform.position.y, gameObject.transform.position.z );
				break;
		}
		
		formation.shipView.ChangeDirection(formation.horizontalDirection);		
		gameObject.transform.rotation = (formation.horizontalDirection == 1 ) ? ROTATION_RIGHT : ROTATION_LEFT;
	}
	
	public override void onChangeDirection()
	{
		// Clears the shared mainStart for the whole wave and zeroes the timing. This way the next
		// trigger is measured to the player again and starts a fresh slide.
		stateID = 0;
		deltaX = -deltaX;
		deltaY = -deltaY;
		formation.wave.mainStart = Vector3.zero;
			
		elapsed = 0;
		moveTime = 0;
	}
	
	public override Vector3 GetStartOffset()
	{
		return new Vector3(JaltatoRetro.LevelView.current.RightEdgeX , 0 , 0);
	}
}
