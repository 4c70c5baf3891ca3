/*
 * A green ball bullet that flies along its own local z axis at speed units per second. Activate
 * and Release show and hide it and switch its updater and collider.
 */
using UnityEngine;
namespace JaltatoRetro{
public class Bullet_GreenHittableBall : Bullet {

	public Bullet_GreenHittableBall() : base() {

	}
	

	public override void Initialize() {
		CreateGameObjects();
		
		base.Initialize();
	}
	
	protected virtual void CreateGameObjects() {
		
		CreateGameObjectFromSinglePrefab("bullet_green_hittable_ball");
	}
	
	
	public override void Update() {
		
		if (!_active) return;
		
		Move();
		
		base.Update();
	}
	
	protected virtual void Move() {

		// The move is built as a vector along local z. Speed 6 with a 0.02 s frame moves the ball
		// 0.12 units.
		_bulletTransform.Translate(new Vector3(0f,0f,speed * Time.deltaTime));
		
		
	}
	
	public override void ReleaseBullet() {
		BulletFactory.Self.ReleaseBullet(this);
	}
	
	protected override void CreateCollider() {
		// The collider component is added once and points back to this bullet as its collidable.
		// Later calls reuse it.
		if (_colliderScript == null) {
			_colliderScript = _bulletGO.AddComponent<ColliderScript>();
			_colliderScript.collidable = this;
		}
	}
	
	public override void Activate() {
		base.Activate();
		// The updater is switched on here and off in Release, which starts and stops Update on
		// this object.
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
		
		// Start placement is local to the parent, while GetPosition reports world space.
		_bulletTransform.localPosition = position;
	}
	
	
	public override Vector3 GetPosition() {
		
		return _bulletTransform.position;
	}
	
	
}

}
