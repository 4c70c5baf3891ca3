/*
 * An enemy ball built from the "TorpedoEnemy" prefab. It moves toward its negative local x axis
 * and speeds up with age. Activate clears its lifetime, so the acceleration starts from zero each
 * time the ball is reused.
 */
using UnityEngine;
namespace JaltatoRetro{
public class Bullet_MAGBall : Bullet {

	public Bullet_MAGBall() : base() {

	}


	public override void Initialize() {

		CreateGameObjects();
		
		base.Initialize();
	}

	protected virtual void CreateGameObjects() {

		CreateGameObjectFromSinglePrefab("TorpedoEnemy");
	}
	
	
	public override void Update() {
		
		if (!_active) return;
		
		Move();
		
		base.Update();
	}
	
	protected virtual void Move() {
		
		// The extra speed grows with _lifeTime. With speed 5, acceleration 2 and a lifetime of 1.5
		// s, the ball moves at 8 units per second, which is 0.16 units in a 0.02 s frame toward
		// local -x.
		float speedExtra = acceleration * _lifeTime;
		_bulletTransform.Translate(-1*((speed + speedExtra) * Time.deltaTime), 0f, 0f);
	}
	
	public override void ReleaseBullet() {
		BulletFactory.Self.ReleaseBullet(this);
	}
	
	protected override void CreateCollider() {
		if (_colliderScript == null) {
			_colliderScript = _bulletGO.AddComponent<ColliderScript>();
			_colliderScript.collidable = this;
		}
	}
	
	public override void Activate() {
		base.Activate();
		updater.enabled=true;
		
		Show();
		_bulletGO.collider.enabled=true;
		
		// Resetting _lifeTime here also resets the acceleration term that Move uses.
		_lifeTime=0;
		_mustDestroy=false;
		
	}
	
	public override void Release() {
		
		base.Release();
		
		updater.enabled=false;
		
		Hide ();
		_bulletGO.collider.enabled=false;
	}
	
	public override void SetStartRotation(Quaternion rotation) {
		
		_bulletTransform.localRotation=rotation;
	}
	
	public override void SetStartPosition(Vector3 position) {
		
		// The start position is set locally, while GetPosition returns the world position.
		_bulletTransform.localPosition = position;
	}
	
	
	public override Vector3 GetPosition() {
		
		return _bulletTransform.position;
	}
	
	
}

}
