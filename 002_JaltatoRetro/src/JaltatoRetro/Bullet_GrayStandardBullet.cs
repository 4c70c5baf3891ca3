/*
 * A standard grey bullet that flies along its own local z axis at speed units per second. Activate
 * turns on its updater, view and collider and clears its lifetime, and Release turns them off
 * again.
 */
using UnityEngine;
namespace JaltatoRetro{
public class Bullet_GrayStandardBullet : Bullet {

	public Bullet_GrayStandardBullet() : base() {
		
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
		
		// Update returns early while the bullet is inactive, so an inactive bullet neither moves
		// nor ages.
		Move();
		
		base.Update();
	}
	
	protected virtual void Move() {
		
		// The move uses frame time: speed 15 over a 0.02 s frame gives 0.3 units along local z.
		_bulletTransform.Translate(0f, 0f, speed * Time.deltaTime);
		
		
	}
	
	public override void ReleaseBullet() {
		BulletFactory.Self.ReleaseBullet(this);
	}
	
	protected override void CreateCollider() {
		if (_colliderScript == null) {
			// The collider component is added only once and links back to this bullet. Later calls
			// find it already present.
			_colliderScript = _bulletGO.AddComponent<ColliderScript>();
			_colliderScript.collidable = this;
		}
	}
	
	public override void Activate() {
		base.Activate();
		updater.enabled=true;
		
		Show();
		_bulletGO.collider.enabled=true;
		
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
		
		_bulletTransform.localPosition = position;
	}
	
	
	public override Vector3 GetPosition() {
		
		return _bulletTransform.position;
	}
	
	
}

}
