/*
 * Flies a ship straight along its heading, then swings it through a half circle at the wave's
 * turning point and sends it back the other way. In Start every ship in the wave sets the wave's
 * shared mainStart and mainTarget to zero. The first ship to reach the left half of the screen
 * then records its own position there, and later ships turn once their x passes that point. Move
 * runs three states: straight, turning, straight again.
 */
using UnityEngine;

using JaltatoRetro;

public class CPUMover_SemiCircle : CPUMover
{	
	protected int stateID;
	protected float _countRot = -1;
	public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 90, 0);
	public static Quaternion ROTATION_RIGHT =  Quaternion.Euler(0, 270, 0);
	
	protected int _upToDownOrDownToUp = 1;
	
	public override void Start(){
		base.Start();		
		formation.wave.mainStart = Vector3.zero;
		formation.wave.mainTarget = Vector3.zero;
		
		Vector3 pos = ((EnemyViewShip)formation.shipView).pos2D;
		
		// Ships on the left half of the screen start with direction -1, all others with 1.
		if (pos.x<=Screen.width/2f)
		formation.horizontalDirection = -1;
		else
		formation.horizontalDirection = 1;
		
		
		_countRot = 0;
		gameObject.transform.rotation = formation.horizontalDirection==1?ROTATION_RIGHT:ROTATION_LEFT;
	}
	
	public override void Update(){
		if (JaltatoRetroGame.current.paused)
			return;
		
		Move();	
		base.Update();		
	}
	
	
	
	protected virtual void  Move(){
		
		float speed =  formation.shipView.logic.speed* Time.deltaTime * formation.horizontalDirection;
		Vector3 pos = ((EnemyViewShip)formation.shipView).pos2D;
			
		switch (stateID){
			case 0:
				gameObject.transform.Translate(0,0,speed);
				formation.shipView.ChangeDirection(formation.horizontalDirection);
				
				if (formation.wave.mainStart == Vector3.zero){
					if (pos.x<Screen.width/2){
					
						if (PlayerViewShip.current !=null && PlayerViewShip.current.shipGameObject != null)
						{
							formation.wave.mainTarget = PlayerViewShip.current.shipGameObject.transform.position;
						
							formation.wave.mainStart  = gameObject.transform.position;
							// The turn goes one way for ships below z 0 and the other way for
							// ships at or above it.
							_upToDownOrDownToUp = gameObject.transform.position.z<0?1:-1;
						}
						stateID = 1;
					}
				}
				else{
					if (gameObject.transform.position.x < formation.wave.mainStart.x)
						stateID = 1;	
				}
				
			break;
			
			case 1:
				
				// At 100 degrees per second the half circle takes just over 1.8 seconds.
				float inc = 100 * Time.deltaTime;
				gameObject.transform.Translate(0,0,speed);
				gameObject.transform.Rotate(0,inc*_upToDownOrDownToUp,0);
				_countRot += inc;
				
				// Past 180 degrees the direction flips and the rotation snaps to the preset facing
				// for the new direction.
				if (_countRot>180){
					
					formation.horizontalDirection *= -1;	
					formation.shipView.ChangeDirection(formation.horizontalDirection);
					
					Transform myTransform = gameObject.transform;
					Quaternion rot = (formation.horizontalDirection==-1)?ROTATION_RIGHT:ROTATION_LEFT;
					gameObject.transform.rotation = rot;
					myTransform.rotation = rot;
					stateID = 2;
				}
			break;
			
			case 2:				
				gameObject.transform.Translate(0,0,speed);
			break;			
		}
		
	}
	
	
	
	public override  Vector3 GetStartOffset(){
		return new Vector3(LevelView.current.RightEdgeX,0,0);
	}
	
}
