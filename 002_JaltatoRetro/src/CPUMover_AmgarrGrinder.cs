/*
 * Makes a ship home in on the player once it is within 30 units, turning toward the player and
 * advancing at half speed. It is shoved back with a particle burst when too close (10 units if the
 * player is shielded, 3 if not) or while a BounceBack timer runs. Otherwise it moves as its base
 * class does.
 */
using UnityEngine;

using JaltatoRetro;

public class CPUMover_AmgarrGrinder : CPUMover_Linear {
	
	protected Transform _playerTransform;
	protected float _bounce = 0;
	
	protected override void Move(){	
		
		if(PlayerViewShip.current.shipGameObject == null){
			base.Move();
			return;	
		}
		
		_playerTransform = PlayerViewShip.current.shipGameObject.transform;
		 
		float dist = (_playerTransform.position - gameObject.transform.position).magnitude;
		
		if(dist < 30){
			
			if(PlayerViewShip.current.HasShields()){
				if(dist < 10){
					// The push-back and the approach can both run in one frame. At speed 20 the
					// net motion is 10 - (10 + 10) = -10 units per second.
					MoveBackAndDoParticles();
				}
			}
			else if(dist < 3){
				MoveBackAndDoParticles();	
			}
			
			if(_bounce <= 0){
				
				Quaternion dest = Quaternion.LookRotation(_playerTransform.position - gameObject.transform.position);
				
				gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, dest, Time.deltaTime*10);
					
				gameObject.transform.Translate(0,0, formation.shipView.logic.speed*0.5f*Time.deltaTime);
			}
			else{
				MoveBackAndDoParticles(0f);
				
				_bounce -= Time.deltaTime;
			}
		}
		else{
			if(_bounce > 0){
				MoveBackAndDoParticles(0f);
				
				_bounce -= Time.deltaTime;
			}
			else{
				base.Move();
			}
		}
	}
	
	public void MoveBackAndDoParticles(){
		MoveBackAndDoParticles(10f);	
	}
	
	public void MoveBackAndDoParticles(float speed){
		gameObject.transform.Translate(0,0, -(formation.shipView.logic.speed*0.5f+speed)*Time.deltaTime);
			
		GameObject particles = ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("Particles01");
		particles.transform.parent = gameObject.transform;
		particles.transform.localPosition = Vector3.zero;
		particles.AddComponent<AutoDestroyScript>().duration = 0.9f;
	}
		
	public void BounceBack(){
		_bounce = 0.1f;	
	}
}
