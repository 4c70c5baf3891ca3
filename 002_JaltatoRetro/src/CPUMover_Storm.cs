/*
 * Moves a ship along world x in its horizontal direction, faster the farther it is from the
 * player. Start sets the facing and reads the distance band and the multiplier from the
 * formation's attributes before calling the base Start. Update does nothing while the game is
 * paused; otherwise it runs the base update and then Move.
 */
using UnityEngine;

using JaltatoRetro;

public class CPUMover_Storm : CPUMover
{	
	private float SpeedMultiplier = 4.0f;
	private float MinDistance = 80.0f;
	private float MaxDistance = 300.0f;
	
	
	public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);
	
	
	public override void Start(){
		gameObject.transform.rotation = formation.horizontalDirection==1?ROTATION_RIGHT:ROTATION_LEFT;
		
		MinDistance = formation.attributes.GetFloat("StormMinDistance", 80f);
		MaxDistance = formation.attributes.GetFloat("StormMaxDistance", 300f);
		SpeedMultiplier = formation.attributes.GetFloat("StormSpeedMultiplier", 4.0f);
		
		base.Start();
	}
	
	public override void Update(){
		if (JaltatoRetroGame.current.paused)
			return;
		
		base.Update();
		Move();
	}
	
	protected virtual void  Move(){
		if (PlayerViewShip.current.shipGameObject==null)
			return;
		
		float origSpeed = formation.shipView.logic.speed;
		float sizeSpeedMultiplier = origSpeed * SpeedMultiplier;
		float minDistance = MinDistance;
		float maxDistance = MaxDistance;
		
		Vector3 pos = PlayerViewShip.current.shipGameObject.transform.position;
		Vector3 pos2 = gameObject.transform.position;
		float distance = Vector3.Distance(pos, pos2);
		
		// Speed blends from the base speed at MinDistance or less to base times SpeedMultiplier at
		// MaxDistance or more; with the defaults 80, 300 and 4, a base of 10 and a distance of 190
		// give 25.
		float speedUsed= Mathf.Lerp(origSpeed, sizeSpeedMultiplier, Mathf.Clamp01((distance - minDistance) / (maxDistance - minDistance)));
		
		gameObject.transform.position = new Vector3(gameObject.transform.position.x + speedUsed * Time.deltaTime * formation.horizontalDirection, gameObject.transform.position.y, gameObject.transform.position.z);
		
		formation.shipView.ChangeDirection(formation.horizontalDirection);
		
		// The facing is reset every frame, then the ship view's roll is applied about x.
		gameObject.transform.rotation = formation.horizontalDirection==1?ROTATION_RIGHT:ROTATION_LEFT;
		
		if (((JaltatoRetro.EnemyViewShip)formation.shipView)._rollAmount != 0)
			gameObject.transform.Rotate(((JaltatoRetro.EnemyViewShip)formation.shipView)._rollAmount, 0, 0);
		
	}
	
	public override  Vector3 GetStartOffset(){
		return new Vector3(LevelView.current.RightEdgeX,0,0);
	}
	
}
