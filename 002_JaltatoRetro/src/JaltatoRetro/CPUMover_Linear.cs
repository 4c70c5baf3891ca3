/*
 * Moves a ship straight along x at its formation speed and direction on each unpaused frame, after
 * the base Update. Each frame it resets the facing and then applies the enemy view's roll about
 * local x. Start caches the ship view as an EnemyViewShip. That explicit cast throws an
 * InvalidCastException if the view is of another type.
 */
using UnityEngine;

namespace JaltatoRetro
{
/// <summary>
/// CPUMover_Linear uses moves the ship linearly on the X axis, used as a base class to build new movers that add simple Y movement
/// </summary>
public class CPUMover_Linear : CPUMover
{
	public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);
	
	private EnemyViewShip myEnemyViewShip;
	
	/**********************************************************/
	public override void Start () 
	{
		gameObject.transform.rotation = (formation.horizontalDirection == 1 ) ? ROTATION_RIGHT : ROTATION_LEFT;
		
		base.Start();
		
		myEnemyViewShip = (EnemyViewShip) formation.shipView;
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
		float xMovement = formation.shipView.logic.speed*Time.deltaTime*formation.horizontalDirection;
		
		myTransform.position = new Vector3( myTransform.position.x + xMovement, myTransform.position.y, myTransform.position.z);
		formation.shipView.ChangeDirection(formation.horizontalDirection);
		
		// The facing is rebuilt before the roll each frame, so the roll does not build up. The
		// ship is tilted by exactly _rollAmount degrees.
		myTransform.rotation = (formation.horizontalDirection == 1 ) ? ROTATION_RIGHT : ROTATION_LEFT;
		
		// A roll of zero skips the extra rotation.
		if(myEnemyViewShip._rollAmount !=0)
			myTransform.Rotate(myEnemyViewShip._rollAmount,0,0);
	}
	
	public override Vector3 GetStartOffset()
	{
		return new Vector3(JaltatoRetro.LevelView.current.RightEdgeX , 0 , 0);
	}
}
}
