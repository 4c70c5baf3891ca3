/*
 * Adds a recoil to the harmonic movement. When the player ship comes too close, this ship turns
 * toward it and backs away, spawning particles. It keeps backing off for up to a second after the
 * player leaves range, and otherwise falls back to the base movement.
 */
using UnityEngine;

using JaltatoRetro;

public class CPUMover_SpikeSpore : CPUMover_Harmonic
{	
	protected Transform _playerTransform;
	protected float _bounce;
	
	protected override void  Move(){
		
		if (PlayerViewShip.current.shipGameObject==null)
			base.Move();
		else {
			_playerTransform = PlayerViewShip.current.shipGameObject.transform;
			float distance = (_playerTransform.position - gameObject.transform.position).magnitude;
			float dangerDistance = 4.0f;
			// A shielded player triggers the recoil at 10 units instead of 4.
			if (PlayerViewShip.current.HasShields())
				dangerDistance = 10.0f;
			if (distance < dangerDistance){
				_bounce = 1;
				MoveBackAndDoParticles();
			}
			else if (_bounce > 0){
				MoveBackAndDoParticles();
				// _bounce falls by one per second, so the recoil outlasts the contact by about a
				// second.
				_bounce -= Time.deltaTime;
					
			}else
				base.Move();
		}
	}
	
	public void MoveBackAndDoParticles(){
		Quaternion targetRot = Quaternion.LookRotation(_playerTransform.position - gameObject.transform.position);
		gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation,targetRot,Time.deltaTime*10);
		// Backing speed is the ship's speed plus 10 times _bounce: 10 units per second faster at
		// contact, easing back to the ship's speed.
		gameObject.transform.Translate(0,0,-(formation.shipView.logic.speed*1.0f+10 * _bounce ) * Time.deltaTime);
		
		// A new particle prefab is attached on each frame of recoil and removed after 0.9 seconds.
		GameObject particles = ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("Particles01");
		particles.transform.parent = gameObject.transform;
		particles.transform.localPosition = Vector3.zero;
		particles.AddComponent<AutoDestroyScript>().duration = 0.9f;
	}
}
