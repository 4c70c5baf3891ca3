/*
 * Drives engine exhaust particles from the ship's movement. Start collects every transform whose
 * name contains engineboost, in any case, together with the particle systems on its direct
 * children. A change in the ship's horizontal direction stops all engines and spawns a
 * switch-pulse effect. Only after 0.3 s without another change do engines resume, each playing
 * while the movement runs along its exhaust axis.
 */
using UnityEngine;
using System.Collections.Generic;

public class EngineParticlesScript : ShipScript {
	
	protected Vector3 _lastPosition;
	protected Vector3 _moveVector;
	
	protected List<GenericEngineParticle> _engines = new List<GenericEngineParticle>();
	protected float _lastDirection = 1;
	protected float _stableDirectionTime;
	
	// Use this for initialization
	public override void Start () {
		_lastPosition = gameObject.transform.position;
		_lastDirection = shipView.horizontalDirection;
		
		SetUpEngines(gameObject.transform);
	}
	
	// Update is called once per frame
	public override void Update () {
	
		_moveVector = gameObject.transform.position - _lastPosition;
		Vector2 moveVector2D = new Vector2(_moveVector.x, _moveVector.z).normalized;
	
		_lastPosition = gameObject.transform.position;
		
		if(shipView.horizontalDirection != _lastDirection){
			
			_stableDirectionTime = 0;
			
			foreach(GenericEngineParticle engine in _engines){
				engine.Stop();	
			}
			
			_lastDirection = shipView.horizontalDirection;
			
			GameObject obj = JaltatoRetro.ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("ParticlesSwitchPulse");
			obj.transform.position = gameObject.transform.position;
		}
		else{
			_stableDirectionTime += Time.deltaTime;
		}
		
		if(_stableDirectionTime > 0.3f){
			foreach(GenericEngineParticle engine in _engines){
				engine.Update(moveVector2D);	
			}
		}
	}
	
	
	public void SetUpEngines(Transform transform_){
		
		// Recurses through all descendants, and the starting transform is checked too.
		string tag = transform_.name.ToLower();
		
		if(tag.Contains("engineboost")){
			
			GenericEngineParticle genericEngineParticle = new GenericEngineParticle();
			genericEngineParticle.transform = transform_;
			genericEngineParticle.Initialize();
			
			_engines.Add(genericEngineParticle);
		}
		
		int count = transform_.childCount;
		for(int i=0; i<count; i++){
			SetUpEngines(transform_.GetChild(i));
		}
	}
	
	protected class GenericEngineParticle{
		public Transform transform;
		public int forDir;
		
		private List<ParticleSystem> _particles = new List<ParticleSystem>();
		
		public void Initialize(){
			int childCount = transform.childCount;
			
			for(int i=0; i<childCount; i++){
				Transform child = transform.GetChild(i);
				
				ParticleSystem particle = child.GetComponent<ParticleSystem>();
				
				if(particle != null){
					_particles.Add(particle);
				}
			}
		}
		
		public void Update(Vector2 move2DVector){
			
			Vector3 forwardVector3D = transform.TransformDirection(Vector3.back);
			Vector2 forwardVector2D = new Vector2(forwardVector3D.x, forwardVector3D.z).normalized;
			
			// The dot product of two unit vectors lies in [-1, 1], so the ceiling is 1 for any
			// positive part along the engine's back axis and 0 otherwise, apart from -1 when
			// exactly opposite. A stationary ship gives 0.
			int localMove = Mathf.CeilToInt(Vector2.Dot(move2DVector, forwardVector2D));
			
			// Movement with little x also keeps engines stopped; for example, (0.1, 0.99) has x
			// below 0.2.
			float xMove = Mathf.Abs(move2DVector.x);
			
			foreach(ParticleSystem particle in _particles){
				
				if(xMove >= 0.2 && localMove == 1 && !particle.isPlaying){
					particle.Play();
				}
				
				if(xMove < 0.2 || localMove != 1){
					if(particle.isPlaying){
						particle.Stop();
					}
				}
			}
			
		}
		
		public void Stop(){
			foreach(ParticleSystem particle in _particles){
				particle.Stop();
			}
		}
		
		public void Play(){
			foreach(ParticleSystem particle in _particles){
				particle.Play();
			}
		}
		
	}
}
