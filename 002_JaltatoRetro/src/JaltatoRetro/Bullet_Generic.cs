/*
 * A general bullet whose prefab comes from its definition. It moves along its own local x axis at
 * speed units per second and shows or hides its view and collider on Activate and Release.
 */
using UnityEngine;


namespace JaltatoRetro{
public class Bullet_Generic : Bullet {

	public Bullet_Generic() : base() {
		
	}
	
	
	public override void Initialize() {
		CreateGameObjects();
		
		base.Initialize();
	}
	
	protected virtual void CreateGameObjects() {
		// The prefab name is read from myDef, so myDef must be set before Initialize runs.
		CreateGameObjectFromSinglePrefab(myDef.bulletPrefab);
	}
	
	
	public override void Update() {
		
		if (!_active) return;
		
		Move();
		
		base.Update();
	}
	
	protected virtual void Move() {
		
		// The move is per second of frame time: with speed 10 and a 0.02 s frame, the bullet moves
		// 0.2 units along its local x axis.
		_bulletTransform.Translate(speed * Time.deltaTime , 0f , 0f);
		
		
		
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
		// The base activation runs first, then this turns on the updater, the view and the
		// collider, and clears the lifetime.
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
		
		// Start position and rotation are local, relative to the parent, while GetPosition returns
		// the world position.
		_bulletTransform.localPosition = position;
	}
	
    public override Vector3 GetPosition() {
		
		return _bulletTransform.position;
	}
	
	
}

}
