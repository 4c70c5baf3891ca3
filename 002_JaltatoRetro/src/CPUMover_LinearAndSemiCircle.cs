using UnityEngine;

/// <summary>
/// CPUMover_LinearAndSemiCircle uses harmonic movement for couloir paths
/// </summary>
public class CPUMover_LinearAndSemiCircle : CPUMover
{
	public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);
	public int stateID;
	public float originalY;
	public float rotationCount;
	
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
		// X speed is multiplied by direction, so in states 0 and 4
		// the ship moves along its formation's horizontal direction.
		float xMovement = formation.shipView.logic.speed*Time.deltaTime*formation.horizontalDirection;
		
		switch(stateID)
		{
			case 0:			
				gameObject.transform.position = new Vector3( gameObject.transform.position.x + xMovement, 
													gameObject.transform.position.y, 
													gameObject.transform.position.z + Mathf.Cos(Time.time*3+formation.index)*Time.deltaTime);
				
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
				stateID = 2;
				break;
				
			case 2:
				// Moving along local x while yawing 100 degrees per second traces a loop; a full
				// 360 takes about 3.6 seconds.
				// Local -x is forward in both facings.
				gameObject.transform.Translate(-Mathf.Abs(xMovement) , 0 , 0);
				
				float rot = 100*Time.deltaTime;
				rotationCount += rot;
				gameObject.transform.Rotate(0, rot, 0);
				
				if(rotationCount >= 360)
				{
					rotationCount = 0;
					stateID = 3;
				}
				break;
				
			case 3:
				stateID = 4;
				break;
				
			case 4:
				gameObject.transform.position = new Vector3( gameObject.transform.position.x + xMovement, 
													gameObject.transform.position.y, 
													gameObject.transform.position.z + Mathf.Cos(Time.time*3+formation.index)*Time.deltaTime);
				
				if(Mathf.Abs(gameObject.transform.position.x - playerTransform.position.x) > 40 )
					stateID = 0;
				break;
		}
		
		formation.shipView.ChangeDirection(formation.horizontalDirection);
		
		// The facing is reset every frame outside the loop, so the yaw built up by the loop is kept;
		// rotationCount tracks its progress.
		if(stateID != 2)
			gameObject.transform.rotation = (formation.horizontalDirection == 1 ) ? ROTATION_RIGHT : ROTATION_LEFT;
	}
	
	public override Vector3 GetStartOffset()
	{
		return new Vector3(JaltatoRetro.LevelView.current.RightEdgeX , 0 , 0);
	}
}
