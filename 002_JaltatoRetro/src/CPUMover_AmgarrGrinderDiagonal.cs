/*
 * Has the same close-range push-back and BounceBack handling as the grinder mover. Within 30
 * units, though, the approach keeps the base diagonal movement instead of steering toward the
 * player.
 */
using UnityEngine;

using JaltatoRetro;

public class CPUMover_AmgarrGrinderDiagonal : CPUMover_LinearAndDiagonal {
	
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
					MoveBackAndDoParticles();
				}
			}
			else if(dist < 3){
				MoveBackAndDoParticles();	
			}
			
			if(_bounce <= 0){
				base.Move();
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
	
	/// <summary>
	/// Backs off along local -z at half the ship speed plus the extra speed. Every call spawns a
	/// new particle object parented at the ship, which is destroyed after 0.9 s.
	/// </summary>
	public void MoveBackAndDoParticles(float speed){
		gameObject.transform.Translate(0,0, -(formation.shipView.logic.speed*0.5f+speed)*Time.deltaTime);
			
		GameObject particles = ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("Particles01");
		particles.transform.parent = gameObject.transform;
		particles.transform.localPosition = Vector3.zero;
		particles.AddComponent<AutoDestroyScript>().duration = 0.9f;
	}
		
	/// <summary>
	/// Starts a 0.1 s back-off that Move counts down.
	/// </summary>
	public void BounceBack(){
		_bounce = 0.1f;	
	}
}
