/*
 * Moves a ship along x with a cosine wobble until it comes within 40 units in x of the player or
 * of the wave's shared mainStart. It then records its position and eases to a slot in a column at
 * that x, where z is spread by formation index. After that it hovers within 5 units of the point
 * it reached while turning to face the player's ship. Move itself never leaves state 2. While in
 * state 2, the linear step and the fixed facing are skipped, so the easing and look rotation
 * control the ship.
 */
using UnityEngine;

/// <summary>
/// CPUMover_LinearAndLookAtPlayer uses linear movement then rotates around the player
/// </summary>
public class CPUMover_LinearAndLookAtPlayer : CPUMover
{
	public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);
	public int stateID;
	public float originalY;
	
	protected Vector3 _startPos;
	
	/// <summary>
	/// Hover radius, Mathf.Sin(moveAngle)*5, between -5 and 5. moveAngle advances by deltaTime, so
	/// one full swing takes about 6.28 seconds.
	/// </summary>
	protected float moveRnd;
	protected float moveAngle;
	protected bool _targetReached;
	
	/**********************************************************/
	public override void Start () 
	{
		gameObject.transform.rotation = (formation.horizontalDirection == 1 ) ? ROTATION_RIGHT : ROTATION_LEFT;		
		base.Start();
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
		float xMovement = formation.shipView.logic.speed * Time.deltaTime * formation.horizontalDirection;
		
		if(stateID != 2)
		{
			gameObject.transform.position = new Vector3( gameObject.transform.position.x + xMovement, 
														gameObject.transform.position.y, 
														gameObject.transform.position.z + Mathf.Cos(Time.time*3+formation.index)*Time.deltaTime);
		}
		
		switch(stateID)
		{
			case 0:
				originalY = gameObject.transform.position.z;
				if(formation.wave.mainStart == Vector3.zero)
				{
					if(Mathf.Abs(gameObject.transform.position.x - playerTransform.position.x) < 40 )
					{
						formation.wave.mainStart = playerTransform.transform.position;
						stateID = 1;
					}
				}else
				{
					if(Mathf.Abs(gameObject.transform.position.x - formation.wave.mainStart.x ) < 40)
						stateID = 1;
				}
				
				break;
				
			case 1:			
				_startPos = gameObject.transform.position;				
				stateID = 2;
				break;
				
			case 2:
				// The player's position is the look target once the slot is reached; before that
				// it is replaced by the slot position.
				Vector3 targetPosition = JaltatoRetro.PlayerViewShip.current.shipGameObject.transform.position;
				
				if(!_targetReached)
				{
					// With maxIndex 4 the step is 30, so indexes 0 to 4 get z -60, -30, 0, 30, 60.
					// y is forced to 0.
					targetPosition = new Vector3(_startPos.x,0, (120/formation.maxIndex)*formation.index - 60);
					// Each frame covers a 2*deltaTime fraction of the remaining gap, so the ship
					// slows as it nears the slot. It counts as reached within 1 unit.
					gameObject.transform.position = Vector3.Lerp(gameObject.transform.position,targetPosition,2*Time.deltaTime);
					
					if((targetPosition - gameObject.transform.position).magnitude < 1)
					{
						_startPos = gameObject.transform.position;
						_targetReached = true;
					}
				}
				else
				{
					moveRnd = Mathf.Sin(moveAngle)*5;
					moveAngle += Time.deltaTime;
					
					// The offset comes from the fixed point reached, not from the previous frame,
					// and is scaled by moveRnd, so each axis stays within 5 units of that point.
					gameObject.transform.position =  _startPos+ new Vector3(Mathf.Cos(Mathf.Sin(Time.time+formation.index))*moveRnd,0,Mathf.Sin(Mathf.Cos(Time.time+formation.index))*moveRnd);
					Quaternion dstQuat = Quaternion.LookRotation(targetPosition-gameObject.transform.position);
					// The extra 90-degree yaw aims the ship's local -x, its nose in the fixed
					// facings, at the player instead of local z.
					dstQuat = dstQuat * Quaternion.Euler(0,90,0);
					gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, dstQuat,10*Time.deltaTime);
				}
				
				break;
				
			case 3:
				// Clears the reached flag and the shared point, so a later trigger starts a fresh
				// approach.
				_targetReached = false;
				formation.wave.mainStart = Vector3.zero;
				stateID = 4;
				break;
				
			case 4:
				if(Mathf.Abs(gameObject.transform.position.x - playerTransform.position.x) > 40 )
					stateID = 0;
				break;
		}
		
		if(stateID != 2)
		{
			formation.shipView.ChangeDirection(formation.horizontalDirection);
			gameObject.transform.rotation = (formation.horizontalDirection == 1 ) ? ROTATION_RIGHT : ROTATION_LEFT;
		}
	}
	
	public override Vector3 GetStartOffset()
	{
		return new Vector3(JaltatoRetro.LevelView.current.RightEdgeX , 0 , 0);
	}
}
