/*
 * Steers an enemy ship toward a point kept at an offset from the player's ship, with a velocity
 * that carries over between frames and is damped, and can cycle through a list of such offsets.
 * Start reads the tuning values and either one offset or a list of key frames from the formation's
 * attributes. Update does nothing while the game is paused; otherwise it runs the base update and
 * then Move. Move computes the steering and turns the ship. It also runs a two-state machine that
 * reports arrival to the parent wave and, with key frames, waits at each frame before moving the
 * index on.
 */
using UnityEngine;

using JaltatoRetro;

public class CPUMover_Seeker : CPUMover
{	
	private enum seekerStates {seeking,waiting}
	
	public float maxDistance = 8.0f;
	public float minSpeedMultiplier = 0.4f;
	public float maxSpeedMultiplier = 3.0f;
	public float damp = 0.85f;
	public int stateID;
	public float originalY;
	protected CPUShooter shooter;
	private seekerStates state;
	public float minDistance;
	public float targetAreaRadius = 10.0f;
	public float targetDX ;
	public float targetDY ;
	public float direction ;
	public float spread ;
	/// <summary>
	/// Filled in Start only when SeekerKeyFrames gives a positive count; its length is
	/// keyFrameCount.
	/// </summary>
	public SeekerKeyFrame[] keyFrames;
	public bool keyFramer;
	public int keyFrameCount = -1;
	/// <summary>
	/// Step added to currentIndex after each wait: 1 going forward, -1 while running backward in
	/// ping-pong mode.
	/// </summary>
	public int indexMover = 1;
	public bool looper = true;
	
	
	public int currentIndex = 0;
	public Vector3 targetPosition = Vector3.zero;
	
	/// <summary>
	/// Arrival radius: within this distance of the target the ship counts as having reached it.
	/// </summary>
	public float deltaDistance = 2.0f;
	
	/// <summary>
	/// Carried velocity, added to each frame's steering and then damped, which gives the ship
	/// inertia.
	/// </summary>
	private Vector3 lastSpeed = Vector3.zero;
	
	/// <summary>
	/// Limits on the target's z, fixed at plus and minus 40 in Start.
	/// </summary>
	public float upperBorder;
	public float lowerBorder;
	
	public float rotationSpeed = 1.0f;
	public bool alignWithSpeed;
	public bool unaligned;
	private float countDown;
	
	/// <summary>
	/// Position at the previous aligned frame, used to find the direction of motion.
	/// </summary>
	private Vector3 lastPos = Vector3.zero;
	
	public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);
	
	/// <summary>
	/// Yaw of the previous and the current frame, used to bank the ship while it turns.
	/// </summary>
	private float oldY;
	private float curY;
	
	public override void Start(){
		base.Start();		
		
		maxDistance = formation.attributes.GetFloat("SeekerMaxDistance");
		minDistance = formation.attributes.GetFloat("SeekerMinDistance",10.0f);
		minSpeedMultiplier = formation.attributes.GetFloat("SeekerMinSpeedMultiplier",0.4f);
		maxSpeedMultiplier = formation.attributes.GetFloat("SeekerMaxSpeedMultiplier",3.0f);
		damp = formation.attributes.GetFloat("SeekerInertialDump",0.85f);
		spread = formation.attributes.GetFloat("SeekerTargetAreaRandomSpread",0.0f);
		deltaDistance = formation.attributes.GetFloat("SeekerKeyFrameDeltaDistance",2.0f);
		rotationSpeed = formation.attributes.GetFloat("SeekerRotateSpeed",1.0f);
		
		// These z limits are set here and are not read from attributes.
		upperBorder = 40.0f;
		lowerBorder = -40.0f;
		alignWithSpeed = formation.attributes.GetFloat("SeekerAlignWithSpeed",0) == 1;
		unaligned = formation.attributes.GetFloat("SeekerUnaligned",0) == 1;
		
		if(formation.attributes.HasAttribute("SeekerTargetAreaDX")){
			targetDX = formation.attributes.GetFloat("SeekerTargetAreaDX");
			targetDY = formation.attributes.GetFloat("SeekerTargetAreaDY");
			
			// Square mode: the offset is (DX, 0, DY), and each axis is jittered once by up to plus
			// or minus spread.
			targetPosition = new Vector3(targetDX + Random.Range(-spread,spread), 0, targetDY + Random.Range(-spread,spread));
			
		}else{
			targetAreaRadius = formation.attributes.GetFloat("SeekerTargetAreaRadius",10.0f);
			direction = formation.attributes.GetFloat("SeekerTargetAreaDirectionDegree",0.0f);
			
			// Circle mode: a point at targetAreaRadius on +x is turned about Y by direction plus
			// up to plus or minus spread degrees; radius 10 at 90 degrees gives (0, 0, -10).
			targetPosition = Quaternion.Euler(0, direction + Random.Range(-spread,spread), 0) * new Vector3(targetAreaRadius,0,0);	
		}
		
		// The fraction is dropped, so 2.7 gives 2 frames.
		keyFrameCount = Mathf.FloorToInt( formation.attributes.GetFloat("SeekerKeyFrames",-1f));
		// Looping is the default; the presence of the ping-pong attribute, whatever its value,
		// selects ping-pong.
		looper = !formation.attributes.HasAttribute("SeekerKeyFrameModePingPong");
		
		// -1 is the "no key frames" marker. Any positive count turns key framing on and
		// allocates that many frames.
		if(keyFrameCount>0){
			keyFramer = true;
			keyFrames = new SeekerKeyFrame[keyFrameCount];
			for (int i = 0; i < keyFrameCount;i++){
				
				// Per-frame attributes use the base names plus this suffix, so the first frame
				// reads SeekerTargetAreaDX_0.
				string counter = "_" + i;
				
				SeekerKeyFrame seekerKeyFrame;
				float spread = formation.attributes.GetFloat("SeekerTargetAreaRandomSpread" + counter,0.0f);
				float stopTime = formation.attributes.GetFloat("SeekerTargetAreaDelay" + counter,0.0f);
				
				string name = formation.attributes.GetString("SeekerKeyFrameName","Dummy");
				
				// Each pass overwrites the fields, so after the loop they hold the last frame's
				// flags; while key framing, Move reads the per-frame copies instead.
				alignWithSpeed = formation.attributes.GetFloat("SeekerAlignWithSpeed" + counter,0) == 1;
				unaligned = formation.attributes.GetFloat("SeekerUnaligned" + counter,0) == 1;
				
				
				if(formation.attributes.HasAttribute("SeekerTargetAreaDX" + counter)){
					float targetDX = formation.attributes.GetFloat("SeekerTargetAreaDX" + counter);
					float targetDY = formation.attributes.GetFloat("SeekerTargetAreaDY" + counter);
					
					seekerKeyFrame = SeekerKeyFrame.fromSquare(targetDX, targetDY, spread, stopTime, name);
					
				}else{
					float direction = formation.attributes.GetFloat("SeekerTargetAreaDirectionDegree" + counter,0.0f);
					float radius = formation.attributes.GetFloat("SeekerTargetAreaRadius" + counter,10.0f);
					
					seekerKeyFrame = SeekerKeyFrame.fromCircle(direction, radius, spread, stopTime, name);	
				}
				seekerKeyFrame.alignWithSpeed  = alignWithSpeed;
				seekerKeyFrame.unaligned  = unaligned;
				
				keyFrames[i] = seekerKeyFrame;
			}
		}
	}
	
	public override void Update(){
		if (JaltatoRetroGame.current.paused)
			return;
		
		base.Update();
		Move();
	}
	
	protected virtual void  Move(){
		// Nothing moves while the player ship is absent.
		if (PlayerViewShip.current.shipGameObject==null)
			return;
		
		bool aligned;
		bool unaligned;
		
		// With key frames the current frame supplies the offset and both rotation flags; otherwise
		// the fields set in Start do.
		if (keyFramer){
			targetPosition = keyFrames[currentIndex].displacement;
			aligned = keyFrames[currentIndex].alignWithSpeed;
			unaligned = keyFrames[currentIndex].unaligned;
		}else{
			aligned = alignWithSpeed;
			unaligned = this.unaligned;
		}
		
		Transform playerTransform = PlayerViewShip.current.shipGameObject.transform;
		Transform myTransform = gameObject.transform;
		
		// The target follows the player, but its z is held inside lowerBorder to upperBorder.
		Vector3 pos = playerTransform.position + targetPosition;
		
		if (pos.z>upperBorder)
			pos = new Vector3(pos.x,pos.y,upperBorder);
		
		if (pos.z<lowerBorder)
			pos = new Vector3(pos.x,pos.y,lowerBorder);
		
		Vector3 deltaPos = (pos - myTransform.position);
		float distance = deltaPos.magnitude;
		// Speed scales with where the distance lies between minDistance and maxDistance, clamped
		// to the multiplier range; with min 10 and max 20, a distance of 25 gives 1.5 and a
		// distance of 5 gives the floor of 0.4.
		float sizeSpeedMultiplier = Mathf.Clamp((distance-minDistance)/(maxDistance-minDistance),minSpeedMultiplier,maxSpeedMultiplier);
		Vector3 deltaSpeed = deltaPos.normalized * formation.shipView.logic.speed * sizeSpeedMultiplier;
		Vector3 sumDeltaSpeed = deltaSpeed+lastSpeed;
		
		// The steering plus the carried velocity is capped at speed times maxSpeedMultiplier.
		if (sumDeltaSpeed.magnitude > formation.shipView.logic.speed * maxSpeedMultiplier)
			sumDeltaSpeed = sumDeltaSpeed.normalized * formation.shipView.logic.speed * maxSpeedMultiplier;
		
		myTransform.position += sumDeltaSpeed * Time.deltaTime;
		// Part of this frame's motion is fed back into lastSpeed, so movement persists into the
		// following frames.
		lastSpeed += sumDeltaSpeed * Time.deltaTime;
		
		// Lerp clamps its factor to 1; with damp 0.85 and a 0.02 s frame (factor 0.4) lastSpeed
		// keeps 94 percent, and frames of 0.05 s or longer apply the full 0.85.
		lastSpeed = Vector3.Lerp( lastSpeed, lastSpeed * damp, Time.deltaTime*20 );
		
		
		formation.shipView.ChangeDirection(formation.horizontalDirection);
		
		// Aligned ships turn toward the direction moved since the previous aligned frame, plus a
		// 90-degree yaw.
		if(aligned){
			Vector3 getDir = gameObject.transform.position - lastPos;
			lastPos = gameObject.transform.position;
			gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(getDir)*Quaternion.Euler(0,90,0) , Time.deltaTime * rotationSpeed);
		
		}else if(!unaligned){
			// Unless unaligned, the ship faces the player and banks about x by its yaw change
			// times -100, clamped to 60 either way; a yaw going from 10 to 10.3 degrees gives 30.
			// Unaligned ships keep their rotation.
			oldY = curY;
			curY = transform.localEulerAngles.y;
			
			float mult = Mathf.Clamp(-Mathf.DeltaAngle(curY,oldY)*100,-60,60);
			gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(playerTransform.position - gameObject.transform.position)*Quaternion.Euler(0,90,0)*Quaternion.Euler(mult,0,0), Time.deltaTime * rotationSpeed);
		}
		
		switch (state){
				
			// Without key frames the state stays seeking, so the reached event fires on every
			// frame the ship is inside deltaDistance.
			case seekerStates.seeking:
				if (keyFramer){
					// With key frames, arrival starts the frame's stop time and fires an event
					// carrying the frame index, once per arrival because the state leaves seeking.
					if (distance <= deltaDistance){
						countDown = keyFrames[currentIndex].stopTime;
						state = seekerStates.waiting;
						FireEventToParentWave("SEEKER_POSITION_REACHED_" + currentIndex);
					}						
				}
				
				else if (distance <= deltaDistance)
					FireEventToParentWave("SEEKER_POSITION_REACHED");
				break;
			case seekerStates.waiting:
				// The ship keeps steering toward the same frame while the countdown runs.
				countDown -= Time.deltaTime;
				if (countDown <= 0){
					// Looping wraps past the last frame to 0. Ping-pong turns at the end to
					// keyFrameCount-2 and, on going below 0, to 0 going forward; with 3 frames the
					// index runs 0, 1, 2, 1, 0 before turning.
					currentIndex+=indexMover;
					if (currentIndex < 0){
						indexMover = 1;
						currentIndex = 0;
					}
					
					if (currentIndex >= keyFrameCount && looper){
						currentIndex = 0;
						indexMover = 1;
					}
					
					if (currentIndex >= keyFrameCount && !looper){
						currentIndex = Mathf.Max(keyFrameCount-2, 0);
						indexMover = -1;
					}
					state = seekerStates.seeking;
				}
				break;				
		}
	}
	
	/// <summary>
	/// Ships with this mover start at the level's right edge in x.
	/// </summary>
	public override  Vector3 GetStartOffset(){
		return new Vector3(LevelView.current.RightEdgeX,0,0);
	}
	
}
