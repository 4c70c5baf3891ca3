/*
 * A beam built from the "BeamMAG" prefab that rides on its shooter instead of travelling. Each
 * frame it copies the shooter's position and advances an animation timer. Ship hits count only
 * between 0.8 and 1.3 seconds of that timer, and only near the visible screen. Activate and
 * Release switch the object, collider, animation and updater together. UpdateShooter clears the
 * flipFlag of the owning ship's user mover, and Release sets it again.
 */
using UnityEngine;
namespace JaltatoRetro{
public class Bullet_MAGBeam : Bullet {

	protected GameObject _fxGO;
	/// <summary>
	/// Seconds since Activate. It is the damage window checked in IgnoreShipCollisionCheck and is
	/// reset by Activate and Release.
	/// </summary>
	protected float _animationTimer;
	protected float _screenOutBorder=10;

	public Bullet_MAGBeam() : base() {

	}

	public override void Initialize() {

		CreateGameObjects();
		
		base.Initialize();
	}

	protected virtual void CreateGameObjects() {
		
		CreateGameObjectFromSinglePrefab("BeamMAG");
	}
	
	public override void Update() {

		if (!_active) return;

		Move();
		
		_animationTimer += Time.deltaTime;
		
		// Assigned anew each active frame before base.Update, so the lifespan stays at 2 seconds.
		_lifeSpan=2.0f;
		
		base.Update();
		
	}
	
	protected virtual void Move() {
		
		if (shooter == null) return;
		if (shooter.transform == null) return;
		if (shooter.transform.transform == null) return;
		
		// The beam follows the shooter's world position. If the shooter or its transform is null,
		// the beam stays where it was.
		_bulletTransform.position=shooter.transform.transform.position;
		
		
	}

	protected override void DestroyByDuration() {
		// The destroy flag is raised first, then DestroyBullet runs.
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
		// The flip flag is cleared after the base shooter update.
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
		
		SetOwnerShipFlip(true);
	}
	
	protected override void CheckInScreen() {


	}

	protected void SetOwnerShipFlip(bool val) {
		
		
		if (shooter == null) return;
		if (shooter.transform == null) return;
		if (shooter.transform.transform == null) return;
		
		IMover mover=shooter.weaponOwner.myShip.GetCurrentMover() as IMover;
		
		// Only a UserShipMover has its flipFlag changed. Other movers are untouched.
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
		
		// With a border of 10 and Screen.width 1024, a ship at x=1030 is still checked, and one at
		// x=1040 is ignored.
		if (shipPos.x < -_screenOutBorder || shipPos.x >  Screen.width + _screenOutBorder)	return true;
		
		if (_animationTimer < 0.8f || _animationTimer > 1.3f)	return true;
		
		return false;
		
	}
	
	public override Vector3 GetPosition() {
		
		return _bulletTransform.position;
	}

}

}
