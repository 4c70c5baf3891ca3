/*
 * A torpedo-style bullet that keeps the inherited behaviour but builds its view from the
 * "c4b_beam_bullet" prefab.
 */
using UnityEngine;
namespace JaltatoRetro{
public class Bullet_Grey_Beam_Scatter : Bullet_Torpedo {

	public Bullet_Grey_Beam_Scatter() : base() {

	}

	protected override void CreateGameObjects() {
		
		CreateGameObjectFromSinglePrefab("c4b_beam_bullet");
	}
	
	public override void ReleaseBullet() {
		BulletFactory.Self.ReleaseBullet(this);
	}

}

}
