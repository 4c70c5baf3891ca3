/*
 * A smaller grey bullet using the "bullet_grey_standard_small" prefab. It moves along its own
 * local z axis, and Activate and Release switch its updater, view and collider on and off
 * together.
 */
using UnityEngine;
namespace JaltatoRetro{
public class Bullet_GrayStandardBullet_Small : Bullet {

	public Bullet_GrayStandardBullet_Small() : base() {
		
	}

	
	public override void Initialize() {
		CreateGameObjects();
		
		base.Initialize();
	}
	
	protected virtual void CreateGameObjects() {
		
		CreateGameObjectFromSinglePrefab("bullet_grey_standard_small");
	}
	
	
	public override void Update() {
		
		if (!_active) return;
		
		Move();
		
		base.Update();
	}
	
	protected virtual void Move() {
		
		// The step is speed times frame time along local z. For example, speed 20 and a 0.016 s
		// frame give 0.32 units.
		_bulletTransform.Translate(0f, 0f, speed * Time.deltaTime);
		
		
	}
	
	public override void ReleaseBullet() {
		BulletFactory.Self.ReleaseBullet(this);
	}
	
	protected override void CreateCollider() {
		// The null check keeps repeated calls from adding a second collider component.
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
		
		// Lifetime and the destroy flag are cleared so a reused bullet starts fresh.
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
		
		// This is the local, parent-relative position. GetPosition returns the world position
		// instead.
		_bulletTransform.localPosition = position;
	}
	
	
	public override Vector3 GetPosition() {
		
		return _bulletTransform.position;
	}
	
	
}

}
