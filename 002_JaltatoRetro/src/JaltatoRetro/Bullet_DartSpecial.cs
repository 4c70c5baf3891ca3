/*
 * A special dart beam that stays on its shooter instead of flying. Each frame it copies the
 * shooter's position and advances an animation timer that decides when ships can be hit. Every
 * activation also adds a "Shield_DartBomb" shield to the current player ship. Activate and Release
 * toggle the object, collider, animation and updater as a set. UpdateShooter clears the owning
 * user mover's flipFlag, and Release sets it back.
 */
using UnityEngine;
namespace JaltatoRetro{
public class Bullet_DartSpecial : Bullet {

	protected GameObject _fxGO;
	/// <summary>
	/// Time since the last Activate, used as the hit window in IgnoreShipCollisionCheck. Release
	/// resets it to zero.
	/// </summary>
	protected float _animationTimer;
	protected float _screenOutBorder=10;

	public Bullet_DartSpecial() : base() {

	}

	public override void Initialize() {

		CreateGameObjects();
		
		base.Initialize();
	}

	protected virtual void CreateGameObjects() {
		
		CreateGameObjectFromSinglePrefab("DartSpecial");
	}
	
	public override void Update() {

		if (!_active) return;

		Move();
		
		_animationTimer += Time.deltaTime;
		
		// Overwritten on every active frame before base.Update, so the dart's lifespan is fixed at
		// 2 seconds.
		_lifeSpan=2.0f;
		
		base.Update();
		
	}
	
	protected virtual void Move() {
		
		if (shooter == null) return;
		if (shooter.transform == null) return;
		if (shooter.transform.transform == null) return;
		
			// The dart follows the shooter exactly. It does nothing while the shooter or its
			// transform is null.
			_bulletTransform.position=shooter.transform.transform.position;
		
		
	}

	protected override void DestroyByDuration() {
		_mustDestroy=true;

		// _mustDestroy is set before DestroyBullet runs, so the destroy path sees the flag already
		// raised.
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
		
		// Each Activate builds a fresh shield and attaches it to PlayerViewShip.current's logic,
		// whichever ship fired the dart.
		ShieldLogic_Base testShield=new ShieldLogic_Base("Shield_DartBomb");
		testShield.AddToShip(PlayerViewShip.current.logic);
		
		_lifeTime=0;
		
		_animationTimer=0;
		
		// Clearing this lets a reused dart run again after an earlier destroy had raised it.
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
		
		SetOwnerShipFlip(true);
	}
	
	protected override void CheckInScreen() {


	}

	protected void SetOwnerShipFlip(bool val) {
		
		
		if (shooter == null) return;
		if (shooter.transform == null) return;
		if (shooter.transform.transform == null) return;
		
		IMover mover=shooter.weaponOwner.myShip.GetCurrentMover() as IMover;
		
		// Only a UserShipMover has its flipFlag changed. Any other mover type is left as it is.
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
		
		if (shipPos.x < -_screenOutBorder || shipPos.x >  Screen.width + _screenOutBorder)	return true;
		
		// The dart hurts ships only between 0.4 and 2 seconds after Activate. At 0.3 s the check
		// returns true and the hit is ignored, while at 1.5 s, with the ship on screen, it returns
		// false.
		if (_animationTimer < 0.4f || _animationTimer > 2f)	return true;
		
		return false;
		
	}
	
	public override Vector3 GetPosition() {
		
		return _bulletTransform.position;
	}

}

}
