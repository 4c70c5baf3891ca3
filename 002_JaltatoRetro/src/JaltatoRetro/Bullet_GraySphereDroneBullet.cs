/*
 * A drone bullet built from the "bullet_grey_standard" prefab. It flies along its own local z
 * axis, and its view and collider are switched with Activate and Release.
 */
using UnityEngine;

namespace JaltatoRetro{
public class Bullet_GraySphereDroneBullet : Bullet {

	public Bullet_GraySphereDroneBullet() : base() {

	}


	public override void Initialize() {
		CreateGameObjects();

		base.Initialize();
	}

	protected virtual void CreateGameObjects() {
		CreateGameObjectFromSinglePrefab("bullet_grey_standard");
	}
	
	
	public override void Update() {

		if (!_active) return;

		Move();
		
		base.Update();
	}
	
	protected virtual void Move() {

		// The bullet moves along local z. With speed 12 and a 0.02 s frame, it moves 0.24 units
		// per frame.
		_bulletTransform.Translate(0f, 0f, speed * Time.deltaTime);
		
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
		// The updater is enabled so that Update keeps running. Release disables it again.
		updater.enabled=true;

		Show();
		_bulletGO.collider.enabled=true;
		
		_lifeTime=0;
		// Reset so a reused bullet is not marked for destruction from its previous use.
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
		
		// The position is set in local, parent-relative space. GetPosition reports the world
		// position.
		_bulletTransform.localPosition = position;
	}
	
    public override Vector3 GetPosition() {
		
		return _bulletTransform.position;
	}
	
	
}

}
