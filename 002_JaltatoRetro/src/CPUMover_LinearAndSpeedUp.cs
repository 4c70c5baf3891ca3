/*
 * Moves a ship along x with a small z wobble until it comes within 30 units in x of the player or
 * of the wave's shared mainStart. It then adds a second x step each frame until its z passes the
 * mirror of the z it had when it triggered. After that it clears mainStart and waits until it is
 * more than 40 units from the player before it can trigger again. The facing is set before
 * base.Start, and base.Update runs before Move.
 */
using UnityEngine;

/// <summary>
/// CPUMover_LinearAndSpeedUp uses harmonic movement for couloir paths
/// </summary>
public class CPUMover_LinearAndSpeedUp : CPUMover
{
	public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);
	public int stateID;
	public float originalY;
	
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
		
		gameObject.transform.position = new Vector3(gameObject.transform.position.x + xMovement, 
													gameObject.transform.position.y, 
													gameObject.transform.position.z + Mathf.Cos(Time.time*3+formation.index)*Time.deltaTime);
		
		switch(stateID)
		{
			case 0:
				// Recaptured on every waiting frame, so it holds the z at the moment of the
				// trigger.
				originalY = gameObject.transform.position.z;
				if(formation.wave.mainStart == Vector3.zero)
				{
					// The trigger at 30 and the re-arm beyond 40 leave a gap, so a released ship
					// does not trigger again at once.
					if(Mathf.Abs(gameObject.transform.position.x - playerTransform.position.x) < 30 )
					{
						formation.wave.mainStart = playerTransform.transform.position;
						stateID = 1;
					}
				}else
				{
					if(Mathf.Abs(gameObject.transform.position.x - formation.wave.mainStart.x ) < 30)
						stateID = 1;
				}				
				
				break;
				
			case 1:			
				stateID = 2;
				break;
				
			case 2:
				// This step comes on top of the one made before the switch, so x speed doubles.
				// For example, speed 20 gives 40 units per second.
				gameObject.transform.position = new Vector3( gameObject.transform.position.x + xMovement, 
													gameObject.transform.position.y, 
				                                             gameObject.transform.position.z);
				
				// With originalY 8 the state ends once z is below -8, and with -8 once z is above
				// 8. z changes here only through the wobble.
				if(originalY > 0)
				{
					if(gameObject.transform.position.z < -originalY)
						stateID = 3;
				}else
				{
					if(gameObject.transform.position.z > -originalY)
						stateID = 3;
				}
				break;
				
			case 3:
				// Frees the shared point so the next trigger records a new player position.
				formation.wave.mainStart = Vector3.zero;
				stateID = 4;
				break;
				
			case 4:
				if(Mathf.Abs(gameObject.transform.position.x - playerTransform.position.x) > 40 )
					stateID = 0;
				break;
		}
		
		formation.shipView.ChangeDirection(formation.horizontalDirection);
		
		gameObject.transform.rotation = (formation.horizontalDirection == 1 ) ? ROTATION_RIGHT : ROTATION_LEFT;
	}
	
	public override Vector3 GetStartOffset()
	{
		return new Vector3(JaltatoRetro.LevelView.current.RightEdgeX , 0 , 0);
	}
}
