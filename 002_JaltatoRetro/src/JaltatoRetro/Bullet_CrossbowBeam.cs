/*
 * A crossbow beam that does not travel: each frame it snaps to its shooter's position and advances
 * its own animation timer, and a ship hit counts only while that timer is inside a fixed window
 * and the ship is near the screen. Activate and Release switch the object, its collider, animation
 * and updater on and off together. UpdateShooter clears the flipFlag of the owning ship's user
 * mover, and Release sets it back.
 */
using UnityEngine;
namespace JaltatoRetro{
public class Bullet_CrossbowBeam : Bullet {

	protected GameObject _fxGO;
	/// <summary>
	/// Seconds since Activate. It is reset in Activate and Release, and IgnoreShipCollisionCheck
	/// reads it as the damage window.
	/// </summary>
	protected float _animationTimer;
	/// <summary>
	/// Slack, in the same units as a ship's pos2D, that a ship may sit past the left or right
	/// screen edge before its hits are ignored.
	/// </summary>
	protected float _screenOutBorder=10;

	public Bullet_CrossbowBeam() : base() {

	}

	public override void Initialize() {

		CreateGameObjects();
		
		base.Initialize();
	}

	protected virtual void CreateGameObjects() {
		
		CreateGameObjectFromSinglePrefab("BeamCrossbow");
	}
	
	public override void Update() {

		if (!_active) return;

		Move();
		
		_animationTimer += Time.deltaTime;
		
		// This is reassigned every frame before base.Update, so the lifespan in force while the
		// beam is active is always 2 seconds.
		_lifeSpan=2.0f;
		
		base.Update();
		
	}
	
	protected virtual void Move() {
		
		if (shooter == null) return;
		if (shooter.transform == null) return;
		if (shooter.transform.transform == null) return;
		
		// This pins the beam to the shooter's world position rather than moving it by speed. It is
		// skipped while the shooter or its transform is null.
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
		
		// The flip flag is restored after the beam is hidden, which reverses the false that
		// UpdateShooter set.
		SetOwnerShipFlip(true);
	}
	
	protected override void CheckInScreen() {


	}

	protected void SetOwnerShipFlip(bool val) {
		
		
		if (shooter == null) return;
		if (shooter.transform == null) return;
		if (shooter.transform.transform == null) return;
		
		// The flag is changed only when the owner's current mover is a UserShipMover. Other movers
		// are left alone.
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
		
		// With Screen.width 800 and a border of 10, a ship at x=805 is still checked, but one at
		// x=811 or x=-11 is ignored.
		if (shipPos.x < -_screenOutBorder || shipPos.x >  Screen.width + _screenOutBorder)	return true;
		
		// Hits count only from 0.8 to 1.3 seconds after Activate. At 1.0 s with a ship at x=200
		// this returns false, so the collision goes through.
		if (_animationTimer < 0.8f || _animationTimer > 1.3f)	return true;
		
		return false;
		
	}
	
	public override Vector3 GetPosition() {
		
		return _bulletTransform.position;
	}

	
}

}
