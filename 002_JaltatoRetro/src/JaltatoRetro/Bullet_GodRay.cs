/*
 * A ray bullet that moves along its negative local x axis. When it fires, it spawns a separate
 * "GodRayFX" effect object that takes over the bullet's local pose and speed. Activate and Release
 * toggle the updater and the object's active state. Neither touches the collider.
 */
using UnityEngine;
namespace JaltatoRetro{
public class Bullet_GodRay : Bullet {
	
	/// <summary>
	/// Holds the effect object from the most recent MuzzleFlash so that the next flash can destroy
	/// it.
	/// </summary>
	protected GameObject _fxGO;

	public Bullet_GodRay() : base() {

	}

	
	public override void Initialize() {

		CreateGameObjects();
		
		base.Initialize();
	}

	
	protected virtual void CreateGameObjects() {
		
		CreateGameObjectFromSinglePrefab("GodRay");
	}
	
	
	
	public override void Update() {

		if (!_active) return;

		Move();
		
		base.Update();
		
	}
	
	
	protected virtual void Move() {
		
		// The negative sign sends the ray toward local -x. With speed 8 and a 0.05 s frame, it
		// moves 0.4 units per frame.
		_bulletTransform.Translate(-speed * Time.deltaTime , 0f , 0f);
		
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
		
		_bulletGO.active=true;		
		BelnoTec.SetActiveRecursively(_bulletGO, true);
		
		_lifeTime=0;
		_mustDestroy=false;

		
	}
	
	
	public override void Release() {

		base.Release();
		
		updater.enabled=false;
		
		_bulletGO.active=false;
		BelnoTec.SetActiveRecursively(_bulletGO, false);
		
	}
	
	public override void SetStartRotation(Quaternion rotation) {
		
		_bulletTransform.localRotation=rotation;
	}
	
	public override void SetStartPosition(Vector3 position) {
		
		_bulletTransform.localPosition = position;
	}
	
	public override void MuzzleFlash() {

		base.MuzzleFlash ();
		// Any earlier effect is destroyed first, so at most one effect created by this bullet
		// exists at a time.
		if (_fxGO != null) GameObject.Destroy(_fxGO);
		_fxGO=ResourcesManager.Self.LoadViewBulletPrefab("GodRayFX");
		// The effect copies the bullet's local position and rotation at the moment of firing.
		_fxGO.transform.localPosition = _bulletTransform.localPosition;
		_fxGO.transform.localRotation=_bulletTransform.localRotation;
		GodRayFxScript rayscript=_fxGO.AddComponent<GodRayFxScript>();
		// The bullet's speed is handed to the effect script.
		rayscript.speed=speed;
		
	}
	
	public override void CollidedWithShip() {
		
	}
	
	public override Vector3 GetPosition() {
		
		return _bulletTransform.position;
	}

}

}
