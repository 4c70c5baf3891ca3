/*
 * A beam bullet, built from the "c4b_DoorBeam" prefab, that stays on its shooter instead of
 * flying. Each frame it copies the shooter's position and advances an animation timer. Ship hits
 * count only inside a short time window and within 20 units of the screen's horizontal edges.
 * Activate and Release toggle the object, collider, animation and updater together. UpdateShooter
 * clears the owning user ship's flipFlag, and Release restores it.
 */
using UnityEngine;
namespace JaltatoRetro{
public class Bullet_EnemySpecial : Bullet {

	protected GameObject _fxGO;
	/// <summary>
	/// Seconds since Activate. IgnoreShipCollisionCheck compares it against the damage window.
	/// </summary>
	protected float _animationTimer;
	/// <summary>
	/// A wider horizontal margin than the other beams: ships up to 20 units past either screen edge
	/// are still checked.
	/// </summary>
	protected float _screenOutBorder=20;

	public Bullet_EnemySpecial() : base() {

	}

	
	public override void Initialize() {

		CreateGameObjects();
		
		base.Initialize();
	}

	
	protected virtual void CreateGameObjects() {
		
		CreateGameObjectFromSinglePrefab("c4b_DoorBeam");
	}
	
	
	
	public override void Update() {

		if (!_active) return;

		Move();
		
		_animationTimer += Time.deltaTime;
		
		// Set again each frame before base.Update, which keeps the lifespan at 2 seconds while the
		// beam is active.
		_lifeSpan=2.0f;
		
		base.Update();
		
	}
	
	
	protected virtual void Move() {
		
		if (shooter == null) return;
		if (shooter.transform == null) return;
		if (shooter.transform.transform == null) return;
		
			// The beam is moved to the shooter's world position, not advanced by speed. It stops
			// following if the shooter or its transform becomes null.
			_bulletTransform.position=shooter.transform.transform.position;
		
		
	}

	protected override void DestroyByDuration() {
		_mustDestroy=true;

		DestroyBullet();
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
		_bulletGO.collider.enabled=true;
		
		_bulletGO.animation.enabled=true;
		
		_lifeTime=0;
		
		_animationTimer=0;
		
		_mustDestroy=false;

		
	}
	
	
	public override void UpdateShooter() {

		base.UpdateShooter();
		SetOwnerShipFlip(false);

	}
	
	public override void Release() {

		base.Release();
		
		updater.enabled=false;
		
		_bulletGO.active=false;
		BelnoTec.SetActiveRecursively(_bulletGO, false);
		_bulletGO.collider.enabled=false;
		
		_bulletGO.animation.enabled=false;
		_animationTimer=0;
		
		// Restores the flip flag that UpdateShooter cleared. This runs after the beam object has
		// been switched off.
		SetOwnerShipFlip(true);
	}
	
	
	protected override void CheckInScreen() {


	}

	protected void SetOwnerShipFlip(bool val) {
		
		
		if (shooter == null) return;
		if (shooter.transform == null) return;
		if (shooter.transform.transform == null) return;
		
		// Only a UserShipMover is affected. Other movers keep their state.
		IMover mover=shooter.weaponOwner.myShip.GetCurrentMover() as IMover;
		
		if ( mover is UserShipMover) {
			
			((UserShipMover)mover).flipFlag=val;
		} 

	}

	public override void SetStartRotation(Quaternion rotation) {
		
		_bulletTransform.localRotation=rotation;
	}
	
	public override void SetStartPosition(Vector3 position) {
		
		_bulletTransform.localPosition = position;
	}
	
	public override void MuzzleFlash() {

		base.MuzzleFlash ();
	}
	
	public override void CollidedWithShip() {
		
	}
	
	public override bool IgnoreShipCollisionCheck(GenericViewShip collidedShip) {
		
		Vector2 shipPos= collidedShip.pos2D;
		
		// With Screen.width 800, a ship at x=815 is checked, while one at x=825 or x=-21 is
		// ignored.
		if (shipPos.x < -_screenOutBorder || shipPos.x >  Screen.width + _screenOutBorder)	return true;
		
		// The damage window is narrow, 1.2 to 1.6 seconds. A timer of 1.4 lets the hit through,
		// and 1.7 ignores it.
		if (_animationTimer < 1.2f || _animationTimer > 1.6f)	return true;
		
		return false;
		
	}
	
	public override Vector3 GetPosition() {
		
		return _bulletTransform.position;
	}

}

}
