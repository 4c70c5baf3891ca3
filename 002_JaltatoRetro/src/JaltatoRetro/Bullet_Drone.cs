/*
 * A cannon-ball bullet that keeps all inherited behaviour but builds its view from the
 * "scatter_bullet" prefab.
 */
using UnityEngine;
namespace JaltatoRetro{
public class Bullet_Drone : Bullet_BeamTurretCannonBall {

	
	public Bullet_Drone() : base() {

	}
	
	
	protected override void CreateGameObjects() {

		CreateGameObjectFromSinglePrefab("scatter_bullet");
	}

	public override void ReleaseBullet() {
		BulletFactory.Self.ReleaseBullet(this);
	}
	
	
	
}

}
