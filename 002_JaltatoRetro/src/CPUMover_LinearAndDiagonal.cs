/*
 * Moves a ship along x with a small cosine wobble in z and runs a per-ship state machine that
 * shares a trigger point, mainStart, with the rest of its wave. When the ship comes within 40
 * units in x of the player, or of a mainStart already recorded, it crosses in z to the mirror of
 * its own z. It then clears mainStart and waits until it is more than 40 units from the player
 * before it can trigger again. The facing is set before base.Start, and base.Update runs before
 * Move.
 */
using UnityEngine;

/// <summary>
/// CPUMover_LinearAndDiagonal uses harmonic movement for couloir paths
/// </summary>
public class CPUMover_LinearAndDiagonal : CPUMover
{
	public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);
	/// <summary>
	/// 0 waits for the trigger, 1 lasts one frame, 2 crosses, 3 clears the shared point, and 4
	/// waits to re-arm.
	/// </summary>
	public int stateID;
	/// <summary>
	/// Holds a z value, not y. It is recaptured on every frame spent in state 0, so it is the z at
	/// the moment of the trigger.
	/// </summary>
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
		
		gameObject.transform.position = new Vector3( gameObject.transform.position.x+ xMovement, 
													gameObject.transform.position.y, 
													gameObject.transform.position.z + Mathf.Cos(Time.time*3+formation.index)*Time.deltaTime);
		
		switch(stateID)
		{
			case 0:
				originalY = gameObject.transform.position.z;
				// A zero mainStart means no ship in the wave has triggered yet. The first ship to
				// trigger records the player's position, so the rest of the wave turns at the same
				// x.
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
				stateID = 2;
				break;
				
			case 2:
				// Translate uses local axes, and the ROTATION_RIGHT yaw flips local z. As a
				// result, the ship moves in world z away from the sign of originalY whichever way
				// it travels.
				gameObject.transform.Translate(0, 0, xMovement*Mathf.Sign(originalY));
				// With originalY 12 the crossing ends once z is below -12. With -12 it ends above
				// 12, and 0 takes the else branch.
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
