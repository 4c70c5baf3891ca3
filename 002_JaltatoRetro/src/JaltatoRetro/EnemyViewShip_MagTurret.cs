/*
 * Keeps an enemy turret's head pointed at the player ship and adds hit, contact and death effects.
 * SetUpLogic finds the head transform and keeps the first weapon from the ship definition. It also
 * reads turn-rate and roll-limit attributes, which this Update does not apply. Update snaps the
 * head to face the player's transform every frame.
 */
using UnityEngine;

namespace JaltatoRetro {
public class EnemyViewShip_MagTurret : EnemyViewShip
{
	protected Transform _head;
	protected float _rotationConstraint;
	protected float _rotationSpeed = 2f;
	protected WeaponLogic_Base weaponLogic;
	
	public override void Initialize ()
	{
		base.Initialize();
	}
	
	protected override void SetUpLogic ()
	{
		base.SetUpLogic ();
		
		_head = _shipGameObject.transform.FindChild("base/turret");
		
		string weaponRef = logic.shipDef.weaponRefs[0].weaponDefFileName;
		
		weaponLogic = logic.GetWeaponByName( weaponRef );
		
		_rotationConstraint = weaponLogic.attributes.GetFloat("RotationConstraint", 0f);
		_rotationSpeed = weaponLogic.attributes.GetFloat("RotationSpeed", 2f);
	}
	
	public override void Update ()
	{
		base.Update ();
		
		if( PlayerViewShip.current.shipGameObject == null ) return;
		if( _head == null ) return;
		
		var myTransform = PlayerViewShip.current.myTransform;
	
		_head.LookAt(myTransform.position);
		// Rotate works in the head's own space after LookAt, so the aim is offset by a constant
		// -90° on x and 90° on y.
		_head.Rotate(-90f,90f,0f);
	}
	
	public override void ChangeDirection (int dir)
	{
		base.ChangeDirection (dir);
	}

	protected override void hCollisionStayWithShip (GenericViewShip otherCollidableShip)
	{
		base.hCollisionStayWithShip (otherCollidableShip);
		DefaultHitShipFx();
	}
	
	protected override void hCollisionEnterWithBullet (Bullet otherCollidableBullet)
	{
		DefaultHitFx(otherCollidableBullet);
		base.hCollisionEnterWithBullet (otherCollidableBullet);
	}
	
	protected override void ShipDeath ()
	{
		GameCameraView.shakeForce += 5f;
		// On death, a white fade-out overlay capped at 0.2 alpha flashes the screen alongside the
		// camera shake.
		QuadFaderScript f =	QuadFaderScript.CreateFadeOut();
		f.color = Color.white;
		f.maxAlpha = 0.2f;
		
		base.ShipDeath ();
	}
}
}
