/*
 * Moves a ship in a straight line at a random angle and speed. Start picks a heading within
 * DirectionDegree ± RandomSpread and a speed factor within 1 ± RandomSpeed. Each Update runs the
 * base bounce, dodge and clamp logic before stepping along that heading.
 */
using UnityEngine;

using JaltatoRetro;

public class CPUMover_AdvancedLinear : CPUMover {
	
	public float DirectionDegree;
	public float RandomSpread;
	public float RandomSpeed;
	public Vector3 Direction;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		
		myTransform.rotation = formation.horizontalDirection == 1 ? ROTATION_RIGHT : ROTATION_LEFT;
		
		DirectionDegree = formation.attributes.GetFloat("DirectionDegree",0);
		RandomSpread = formation.attributes.GetFloat("RandomSpread",0);
		RandomSpeed = formation.attributes.GetFloat("RandomSpeed",0);
		
		// For example, RandomSpeed 0.2 gives a factor between 0.8 and 1.2.
		RandomSpeed = UnityEngine.Random.Range(1-RandomSpeed, 1 + RandomSpeed);
		
		Direction = Quaternion.Euler(0, DirectionDegree + UnityEngine.Random.Range(-RandomSpread, RandomSpread), 0) * new Vector3(1,0,0);
	}
	
	public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);
	
	// Update is called once per frame
	public override void Update () {
		
		if(JaltatoRetroGame.current.paused){
			return;	
		}
		
		base.Update();
		
		Move();
	}
	
	protected virtual void Move(){
		float addX = formation.shipView.logic.speed * Time.deltaTime * formation.horizontalDirection * RandomSpeed;
		
		myTransform.position = myTransform.position + Direction*addX;
		
		formation.shipView.ChangeDirection(formation.horizontalDirection);
		
		// Rotation is reset every frame before the roll, so the roll (three times the ship's roll
		// amount) never builds up; shipView must be an EnemyViewShip.
		myTransform.rotation = formation.horizontalDirection == 1 ? ROTATION_RIGHT : ROTATION_LEFT;
		
		if(((EnemyViewShip)formation.shipView)._rollAmount != 0){
			myTransform.Rotate( ((EnemyViewShip)formation.shipView)._rollAmount * 3, 0, 0);
		}
	}
	
	public override Vector3 GetStartOffset () {
		return new Vector3(LevelView.current.RightEdgeX, 0, 0);
	}
}
