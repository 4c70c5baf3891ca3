/*
 * Flies a ship straight, turns it 45 degrees and backs it along the new heading at double speed,
 * then sends it forward on that heading. Start resets the wave's shared mainStart and mainTarget.
 * The first ship to finish a 0.85 second delay records its position there, and later ships turn
 * once they pass that x in their direction of travel. Move steps through three states: straight,
 * backing up, straight along the turned heading.
 */
using UnityEngine;

using JaltatoRetro;

public class CPUMover_SemiDiagonal : CPUMover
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
		
		// Starting below zero makes state 0 add frame time for 0.85 seconds before the first turn.
		_countRot = -0.85f;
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
			
		switch (stateID){
			case 0:
				gameObject.transform.Translate(0,0,speed);
				formation.shipView.ChangeDirection(formation.horizontalDirection);
				
				_countRot += Time.deltaTime;
				if (formation.wave.mainStart == Vector3.zero){
					if (_countRot>0){
						
						if (PlayerViewShip.current !=null && PlayerViewShip.current.shipGameObject != null)
						{
							formation.wave.mainTarget = PlayerViewShip.current.shipGameObject.transform.position;
						
							formation.wave.mainStart  = gameObject.transform.position;
							_upToDownOrDownToUp = gameObject.transform.position.z<0?1:-1;
						}
						
						// The turn side depends on whether the ship was below z 0 when it recorded
						// the start.
						gameObject.transform.Rotate(0,45 * _upToDownOrDownToUp ,0);
						stateID = 1;
						
					}
				}
				else if ( (formation.horizontalDirection == -1 && gameObject.transform.position.x < formation.wave.mainStart.x) ||
				          (formation.horizontalDirection == 1 && gameObject.transform.position.x > formation.wave.mainStart.x)){
								gameObject.transform.Rotate(0, 45 * _upToDownOrDownToUp, 0);
								stateID = 1;
				}
				
			break;
			
			case 1:
				
				// Here _countRot counts up at 100 per second toward 180, so the backing phase
				// lasts about 1.8 seconds.
				float inc = 100 * Time.deltaTime;
				gameObject.transform.Translate(0,0,speed * 2.0f* -1);
				_countRot += inc;
				
				if (_countRot>180){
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
