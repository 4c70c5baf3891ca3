/*
 * Runs a decorative fleet of ships. Start pre-instantiates pools of ships, bullets and explosions,
 * parks them at restPosition, and gives each ship its own jittered copy of the child waypoints
 * under originWaypointTransform. FixedUpdate launches at most one ship per tick along its path
 * through Easing, at random delays, and fires bullets from running ships at a random per-ship
 * rate. Update moves bullets, fades their trails, recycles them after bulletLife plus
 * bulletDyingTime and sometimes leaves an explosion where they end; explosions are switched off
 * after explosionLife. Every pool is walked by a wrapping cursor.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;

public class Shipperer : MonoBehaviour {
	
	public GameObject shipPrefab;
	public int howmany;
	
	public Transform originWaypointTransform;
	Transform[] originWaypoints;
		
	public int sceneDurationInSec;
	
	/// <summary>
	/// Largest random offset, per axis and in either direction, added to each origin waypoint when
	/// a ship's own waypoints are built.
	/// </summary>
	public float deltaPos;
	
	/// <summary>
	/// Far-away parking spot for idle pooled objects; they are placed here when created and again
	/// when recycled.
	/// </summary>
	Vector3 restPosition = new Vector3(-10000, 0, 10000);
	
	public float startDelayMin = 0.0f;
	public float startDelayMax;
	/// <summary>
	/// Controls back-to-back launches: after a launch, Random.Range(0, sameTimeMax+1) returning 0
	/// forces the next tick to launch too. With 0 this always happens; with 3 it happens one time
	/// in four.
	/// </summary>
	public int sameTimeMax = 0;
	
	public float speedVar;
	
	/// <summary>
	/// Upper bound of the per-ship divisor, drawn between 1 and this value, that every waypoint z
	/// of that ship is divided by.
	/// </summary>
	public float depthDampener;
	
	/// <summary>
	/// Trail widths read from the bullet prefab's TrailRenderer in Start and put back on every
	/// shot, because dying bullets shrink them and recycling zeroes them.
	/// </summary>
	float myStartWidth;
	float myEndWidth;
	
	public GameObject bulletPrefab;
	/// <summary>
	/// Seconds a bullet flies at full width; after that its trail fades for bulletDyingTime more
	/// seconds before it is recycled, e.g. 2 and 0.5 recycle it at 2.5 s.
	/// </summary>
	public float bulletLife;
	public float bulletDyingTime;
	/// <summary>
	/// Size of the bullet pool and of the explosion pool; both cursors wrap at this count.
	/// </summary>
	public int totalBullets;
	public float bulletSpeed;
	
	/// <summary>
	/// Bounds of a ship's random interval in seconds between shots; a new interval is drawn after
	/// each shot.
	/// </summary>
	public float shootRateMin;
	public float shootRateMax;
	
	public float randomPauseMax;
	
	/// <summary>
	/// Each pooled explosion instance is built from one of these prefabs chosen at random; an empty
	/// array leaves the explosion pool empty.
	/// </summary>
	public GameObject[] explosionPrefabs;
	public float destroyExplosionTimeout;
	/// <summary>
	/// A finished bullet spawns an explosion when Random.Range(0, randomBoom) gives 0, so 4 means
	/// one in four and 1 means every bullet.
	/// </summary>
	public int randomBoom;
	
	/// <summary>
	/// Launch timer for FixedUpdate: seconds since the last launch attempt, and the random delay
	/// that time must exceed.
	/// </summary>
	float elapsedFromLastSpawned;
	float currentDelaySpawnTime;
	
	public float explosionLife;
	
	/// <summary>
	/// Wrapping cursors into the three pools. The bullet and explosion cursors move on even when
	/// their slot is busy; the ship cursor moves only when a ship launches.
	/// </summary>
	int currentSpawnedShipIndex;
	int currentSpawnedBulletIndex;
	int currentSpawnedExplosionIndex;
	
	public List<ShipClass> ships;
	public List<BulletClass> bullets;
	public List<ExplosionClass> explosions;
	
	
	/// <summary>
	/// Ship pool slot: its transform, its own waypoint copies, a running flag that stays set while
	/// its path plays, shot timing and the active Easing.
	/// </summary>
	public class ShipClass {
		public Transform shipTransform;
		public Transform[] waypoints;
		public bool isRunning = false;
		public float lastShootTime = 0;
		public float currentRandomRate;
		public float currentRandomPause;
		public Easing myEasing;
	}
	
	/// <summary>
	/// Pooled bullet: currentLife counts seconds since firing, and vv is the SmoothDamp velocity
	/// for the trail fade.
	/// </summary>
	public class BulletClass {
		public Transform bulletTransform;
		public TrailRenderer trailRenderer;
		public Vector3 direction;
		public bool isRunning = false;
		public bool isDying = false;
		public float currentLife;
		public float vv;
	}
	
	/// <summary>
	/// Pooled explosion: the instance's particle systems are played on spawn and stopped once
	/// currentLife passes explosionLife.
	/// </summary>
	public class ExplosionClass {
		public Transform explosionTransform;
		public ParticleSystem[] myParticleSystems;
		public bool isRunning = false;
		public float currentLife;
		public float vv;
	}
	
	/// <summary>
	/// When true, Start creates a label and Update lists each ship's easing as NULL or ALIVE.
	/// </summary>
	bool debug = false;
	/// <summary>
	/// Set from the ship prefab's name; it ends the easing group name that startShip uses and
	/// OnDestroy removes.
	/// </summary>
	string ShipName;
	EvilGuiLabel debugText;
	
	// Use this for initialization
	void Start () {
		
		if(debug){	
			debugText = EvilGuiLabel.create("debug","ciao",0,200);
		}
		
		// The pools are created here, so they stay empty until Start has run.
		ships = new List<ShipClass>(howmany);
		
		bullets = new List<BulletClass>(totalBullets);
		// The capacity is only a hint; the loop below adds exactly totalBullets explosions, one
		// random prefab each.
		explosions = new List<ExplosionClass>(totalBullets*explosionPrefabs.Length);
		
		for(int i = 0; i < totalBullets; i++){
			
			// Bullets, like ships and explosions, are parented to this object's parent, not to
			// this object.
			GameObject go = Instantiate(bulletPrefab,restPosition,Quaternion.identity) as GameObject;
			go.transform.parent = this.transform.parent;
			go.name = "bullet";
			BulletClass bc = new BulletClass();
			bc.bulletTransform = go.transform;
			
			TrailRenderer trail = bc.bulletTransform.GetComponent<TrailRenderer>();
			
			myStartWidth = trail.startWidth;
			myEndWidth = trail.endWidth;
			
			bc.trailRenderer = trail;
			
			bullets.Add(bc);
		}
		
		// Skipped when no prefabs are set, which leaves explosions empty so mySpawnExplosion
		// returns early.
		if(explosionPrefabs.Length>0){
			for(int i=0;i<totalBullets;i++){
				ExplosionClass ec = new ExplosionClass();
				int randomIndex = UnityEngine.Random.Range (0,explosionPrefabs.Length);
				GameObject go = Instantiate(explosionPrefabs[randomIndex],restPosition,Quaternion.identity) as GameObject;
				ec.myParticleSystems = go.GetComponentsInChildren<ParticleSystem>();
				// Explosion instances wait inactive with their particles stopped until
				// mySpawnExplosion places them.
				go.active = false;
				go.transform.parent = this.transform.parent;
				// The name records the chosen prefab index, e.g. prefab Blast at index 2 gives
				// Blast(2).
				go.name = explosionPrefabs[randomIndex].name+"("+randomIndex+")";
				foreach(ParticleSystem ps in ec.myParticleSystems)
					ps.Stop();
				ec.explosionTransform = go.transform;
				
				explosions.Add(ec);
			}
		}
		
		// Each child of originWaypointTransform is one waypoint, in child order; fewer than two
		// only logs a message and setup continues.
		int waypointsTotalLength = originWaypointTransform.childCount;
		
		if(waypointsTotalLength<2)
			Debug.Log("Shipperer waypoint error");

			
		originWaypoints = new Transform[waypointsTotalLength];
	
		for(int i=0;i< originWaypointTransform.childCount;i++){
			originWaypoints[i] = originWaypointTransform.GetChild(i);
		}
		
		// Each ship gets a waypoint array as long as the origin list, filled by
		// generateWaypointsForShip.
		for(int i=0;i<howmany;i++){
			GameObject go = Instantiate(shipPrefab,restPosition,Quaternion.identity) as GameObject;
			ShipName = shipPrefab.name;
			go.transform.parent = transform.parent;
			go.name = "ship";
			ShipClass sc = new ShipClass();
			sc.shipTransform = go.transform;
			sc.waypoints = new Transform[waypointsTotalLength];
			sc.currentRandomPause = UnityEngine.Random.Range(0,randomPauseMax);
			sc.currentRandomRate = UnityEngine.Random.Range(shootRateMin, shootRateMax);
			
			generateWaypointsForShip(sc);
			ships.Add(sc);
		}
		
		// First launch delay; FixedUpdate draws a new one after each attempt.
		currentDelaySpawnTime = UnityEngine.Random.Range(startDelayMin, startDelayMax);
		
	}
	
	/// <summary>
	/// Puts the ship at its first waypoint and starts its path easing in the group named after the
	/// ship prefab. Both the complete and the removed callbacks clear isRunning and park the ship
	/// so its slot can launch again; the removed one checks the transform for null first.
	/// </summary>
	void startShip(ShipClass _sc){
		
		_sc.shipTransform.position = _sc.waypoints[0].position;
		
	
		_sc.myEasing = Easing.easePath(_sc.shipTransform,_sc.waypoints,80, "BATTLE_SHIPPERER_"+ShipName)
		.alignPathWithSpeed(true)
		.setOnEasingComplete( ()=> {_sc.isRunning = false; _sc.shipTransform.position = restPosition;} )
		.setOnEasingremoved( (Easing es)=>{_sc.isRunning = false; if(_sc.shipTransform!=null)_sc.shipTransform.position = restPosition;});
	}
	
	/// <summary>
	/// Creates one new GameObject for each origin waypoint, with the origin rotation, at the origin
	/// position plus a random offset of up to deltaPos on each axis. z, offset included, is divided
	/// by one per-ship value: origin z 100, offset 20 and divisor 2 give z 60.
	/// </summary>
	void generateWaypointsForShip(ShipClass _ship){
		
		float normalization = UnityEngine.Random.Range(1,depthDampener);
		
		for(int i=0;i<_ship.waypoints.Length ;i++){
			GameObject go = new GameObject("Waypoint");
			go.transform.parent = this.transform.parent;
			
			float randomDeltaPosX = UnityEngine.Random.Range(-deltaPos,deltaPos);
			float randomDeltaPosY = UnityEngine.Random.Range(-deltaPos,deltaPos);
			float randomDeltaPosZ = UnityEngine.Random.Range(-deltaPos,deltaPos);
			
			if(Mathf.Abs(randomDeltaPosX)<10)
				randomDeltaPosX+=10*Mathf.Sign(randomDeltaPosX);
			
			if(Mathf.Abs(randomDeltaPosY)<10)
				randomDeltaPosY+=10*Mathf.Sign(randomDeltaPosY);
			
			if(Mathf.Abs(randomDeltaPosZ)<10)
				randomDeltaPosZ+=10*Mathf.Sign(randomDeltaPosZ);

			go.transform.position = new Vector3(
			UnityEngine.Random.Range(-deltaPos,deltaPos)+ originWaypoints[i].position.x,
			UnityEngine.Random.Range(-deltaPos,deltaPos)+ originWaypoints[i].position.y,
			(UnityEngine.Random.Range(-deltaPos,deltaPos)+ originWaypoints[i].position.z)/normalization);
			go.transform.rotation = originWaypoints[i].transform.rotation;
		
			_ship.waypoints[i] = go.transform;
		}
			
	}
	
	/// <summary>
	/// Fires from the ship's position along its forward vector using the bullet slot at the cursor.
	/// If that slot is still flying, nothing fires and lastShootTime stays the same, so FixedUpdate
	/// retries on its next tick with the following slot.
	/// </summary>
	void myShoot(ShipClass sc){
		
		// Returns before the cursor moves when the pool is empty.
		if(bullets.Count<1)
			return;
		
		if(!bullets[currentSpawnedBulletIndex].isRunning){
			sc.currentRandomRate = UnityEngine.Random.Range(shootRateMin, shootRateMax);
			
			sc.lastShootTime = Time.time;
			bullets[currentSpawnedBulletIndex].isRunning = true;
			bullets[currentSpawnedBulletIndex].isDying = false;
			bullets[currentSpawnedBulletIndex].direction = Vector3.Normalize( sc.shipTransform.forward) ;
			bullets[currentSpawnedBulletIndex].bulletTransform.position = sc.shipTransform.position;
		
			
			// The trail is turned back on and its widths restored because recycling zeroed them.
			bullets[currentSpawnedBulletIndex].trailRenderer.enabled = true;
			bullets[currentSpawnedBulletIndex].trailRenderer.startWidth = myStartWidth;
			bullets[currentSpawnedBulletIndex].trailRenderer.endWidth = myEndWidth;
		
		}
		
		currentSpawnedBulletIndex++;
		
		if(currentSpawnedBulletIndex>=totalBullets)
			currentSpawnedBulletIndex=0;
		
		
	}
	
	/// <summary>
	/// Once the elapsed time exceeds the delay, a new delay is drawn and the ship at the cursor
	/// launches if it is idle. If it is still running, the attempt is lost and the cursor stays, so
	/// launches go on in order, e.g. 0, 1, 2, 0 for three ships.
	/// </summary>
	void FixedUpdate () {
		
		elapsedFromLastSpawned+=Time.fixedDeltaTime;
		
		if(elapsedFromLastSpawned> currentDelaySpawnTime){
			elapsedFromLastSpawned=0;
			
			currentDelaySpawnTime = UnityEngine.Random.Range(startDelayMin, startDelayMax);
		
			// The Count check also covers an empty ship list when howmany is 0.
			if(currentSpawnedShipIndex< ships.Count && !ships[currentSpawnedShipIndex].isRunning){
				ships[currentSpawnedShipIndex].isRunning=true;
				startShip(ships[currentSpawnedShipIndex]);
				currentSpawnedShipIndex++;
				if(currentSpawnedShipIndex>=howmany)
					currentSpawnedShipIndex=0;
				if(UnityEngine.Random.Range(0,sameTimeMax+1)==0)
					elapsedFromLastSpawned = 999999;
			}
			
		
		}
		
		// A running ship fires once more than its current rate has passed since its last shot;
		// lastShootTime starts at 0, so a newly launched ship usually fires on its first tick.
		for(int i=0;i<ships.Count;i++){
			
			ShipClass sc = ships[i];
			
			if(sc.isRunning && Time.time - sc.lastShootTime > sc.currentRandomRate)
				myShoot(sc);
			
			
		}
	}
	
	/// <summary>
	/// Uses the explosion slot at the cursor only if it is idle: moves it to the position,
	/// activates it and plays its particles, otherwise this explosion is skipped. The cursor wraps
	/// at totalBullets, the pool size when prefabs exist.
	/// </summary>
	void mySpawnExplosion(Vector3 _pos){
		
		if(explosions.Count<1)
			return;
		
		if(!explosions[currentSpawnedExplosionIndex].isRunning){
			explosions[currentSpawnedExplosionIndex].isRunning=true;
			if(explosions[currentSpawnedExplosionIndex].explosionTransform!=null){
				explosions[currentSpawnedExplosionIndex].explosionTransform.position = _pos;
				explosions[currentSpawnedExplosionIndex].explosionTransform.gameObject.active = true;
			}
			foreach(ParticleSystem ps in explosions[currentSpawnedExplosionIndex].myParticleSystems)
				if(ps!=null)
					ps.Play();
		}
			
		currentSpawnedExplosionIndex++;
		
		if(currentSpawnedExplosionIndex >= totalBullets)
			currentSpawnedExplosionIndex = 0;
		
	}
	
	// Update is called once per frame
	void Update () {

		if(debug){
			if(ships!=null){
				string _debugString = string.Empty;
				for(int i=0;i<ships.Count;i++){
					if(ships[i]!=null){
						if(ships[i].myEasing==null)
							_debugString+=i+" NULL"+"\n";
						else
							_debugString+=i+" ALIVE"+"\n";
					}
				}
				
				debugText.setText(_debugString);
			}
		}
		
		// One loop walks both pools: i is a bullet slot and, when explosions has entries, the
		// matching explosion slot.
		for(int i=0;i<totalBullets;i++){
			
			//BULLETS
			
			if(bullets[i].isRunning){
				
				// Straight-line motion at bulletSpeed units per second along the direction set
				// when fired.
				bullets[i].bulletTransform.position = bullets[i].bulletTransform.position+bullets[i].direction*Time.deltaTime*bulletSpeed;
				
				bullets[i].currentLife += Time.deltaTime;
				
				if(bullets[i].currentLife> bulletLife){
					
					bullets[i].isDying=true;
					
					// The smooth time is 0.8 of bulletDyingTime, so the start width is close to
					// zero before the bullet is recycled.
					bullets[i].trailRenderer.startWidth = Mathf.SmoothDamp(bullets[i].trailRenderer.startWidth, 0, ref bullets[i].vv, bulletDyingTime*0.8f);
					
					// End of the dying phase: the bullet may spawn an explosion, then it is reset
					// and parked.
					if(bullets[i].currentLife> bulletLife+bulletDyingTime){
						
						if(UnityEngine.Random.Range(0,randomBoom)==0)
							mySpawnExplosion(bullets[i].bulletTransform.position);
						
						// Recycling leaves the trail off with zero widths; myShoot restores them
						// on the next shot.
						bullets[i].isDying=false;
						bullets[i].isRunning=false;
						
						bullets[i].trailRenderer.enabled = false;
						bullets[i].trailRenderer.startWidth = 0;
						bullets[i].trailRenderer.endWidth = 0;
						
						bullets[i].currentLife = 0;
						bullets[i].bulletTransform.position = restPosition;
					}
				}
				
			}
			
			// Needed because explosions is empty when no prefabs are set.
			if(i<explosions.Count){
				
				//EXPLOSIONS
				if(explosions[i].isRunning){
					
					explosions[i].currentLife += Time.deltaTime;
					
					// Stops the particles, parks the instance and deactivates it so the slot can
					// be reused.
					if(explosions[i].currentLife > explosionLife){
						explosions[i].isRunning = false;
						explosions[i].currentLife = 0;
						foreach(ParticleSystem ps in explosions[i].myParticleSystems)
							if(ps!=null)
								ps.Stop();
						
						if(explosions[i].explosionTransform!=null){
							
							explosions[i].explosionTransform.position = restPosition;
							explosions[i].explosionTransform.gameObject.active=false;
							
						}
					}
					
				}
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Removes the shared easing group of all this component's ship paths.
	/// </summary>
	void OnDestroy(){
		
		EasingManager.removeEasingGroup("BATTLE_SHIPPERER_"+ShipName);
		
	}
	
}
