/*
 * Moves a CPU-controlled enemy ship each frame. Update turns it at the play-area edges or at a
 * flip rectangle shared by its wave, can steer it around obstacles found by raycasts, and then
 * clamps or flattens its position. LateUpdate then adds the dodge and external-force offsets on
 * top of that frame's movement. Turn state lives in the formation's ship view and in the wave's
 * customFlipRect, which any ship of the wave may rewrite or clear. Start must run before Update,
 * because it caches the transform and the play area and loads the dodge settings.
 */
using UnityEngine;

using JaltatoRetro;

public class CPUMover : MonoBehaviour, IMover {

	public FormationScript formation;
	/// <summary>
	/// Half-width of a flip rectangle centred on the player. Start reads it from the formation, and
	/// -1 (the fallback when the attribute is absent) turns that rectangle off.
	/// </summary>
	public float bounceDistance;
		
	/// <summary>
	/// Set when a turn makes the ship head right (+1) and cleared when the hold countdown in
	/// EdgeBounceUpdate ends; _bounceFromLeft is the same for turns to -1.
	/// </summary>
	protected bool _bounceFromRight = false;
	protected bool _bounceFromLeft = false;
	
	public JaltatoRetro.GenericViewShip myShip;
	
	private Rect customFlipRect;	
	private bool customFlipRectSet = false;
	
	public virtual void Start () {
		if(formation != null){
			bounceDistance = formation.attributes.GetFloat("CustomBounceDistance",-1);
		}	
			
		myTransform = transform;
		self = this;
		
		levelRect = JaltatoRetro.LevelView.current.gameArea;
		
		InitializeDodger();
	}
	
	public void FireEventToParentWave(string message){
		telvaTro.Events.IEventManager eventManager = ApplicationManager.Services.Get<telvaTro.Events.IEventManager>() as telvaTro.Events.IEventManager;
				
		eventManager.WriteEvent(formation.wave.logic, message);
		
	}
	
	public Transform myTransform;
	public CPUMover self;
	
	public virtual void Update () {
		
		if(JaltatoRetro.JaltatoRetroGame.current.paused){
			return;	
		}
		
		if(formation != null){
			customFlipRect = formation.wave.customFlipRect;
			
			// The flag comes from the rectangle as it was before this frame's
			// UpdateCustomAreaFlip, which may write a new one. A newly centred rectangle therefore
			// first counts on the next flip check.
			customFlipRectSet = customFlipRect.width != 0;
			
			bounceElapsed += Time.deltaTime;
			
			if(bounceElapsed > GameOptions.Self.timer_CPUMoverEdgeBounceUpdate){
				EdgeBounceUpdate();
				
				bounceElapsed = 0;
			}
			
			areaFlipElapsed += Time.deltaTime;
			
			if(areaFlipElapsed > GameOptions.Self.timer_CPUMoverAreaFlip){
				UpdateCustomAreaFlip();
				
				areaFlipElapsed = 0;	
			}
			
			
			UpdateDodger();
			
			// The clamp applies only when dodging is on, because the dodge offsets can push the
			// ship out of the play area. The y value is pinned to 0 unless the ship is a boss or
			// faded out.
			float x = _dodgeCheckFrequency <= 0 ? myTransform.position.x : Mathf.Clamp(myTransform.position.x,levelRect.x, levelRect.x+levelRect.width);
			float y = formation.shipView.logic.shipDef.isBoss || formation.shipView.fadedOut ? myTransform.position.y : 0;
			float z = _dodgeCheckFrequency <= 0 ? myTransform.position.z : Mathf.Clamp(myTransform.position.z,levelRect.y, levelRect.y+levelRect.height);
			
			myTransform.position = new Vector3(x, y, z);	
		}
	}
	
	public virtual Vector3 GetStartOffset () {
		return Vector3.zero;
	}
	
	private static Color red = new Color(1,0,0, 0.3f);
	private static Color green = new Color(0,1,0, 0.3f);
	
	private Rect levelRect;
	
	private float bounceElapsed = 0;
	private float areaFlipElapsed = 0;
	
	protected void UpdateCustomAreaFlip(){
		
		// Recentres the wave's rectangle on the player at every check. For example, player x 5 and
		// bounceDistance 10 give an x range of -5 to 15, and z spans -200 to 200 so only x
		// matters.
		if(PlayerViewShip.current.shipGameObject != null && bounceDistance != -1){
			Vector3 pos = PlayerViewShip.current.shipGameObject.transform.position;
			formation.wave.customFlipRect = new Rect(pos.x-bounceDistance,-200,bounceDistance*2,400);	
		}
		
		if(customFlipRectSet){
			if(JaltatoRetroGame.DEBUG){
				Debug.DrawLine(new Vector3(customFlipRect.x, 0, -LevelView.current.gameArea.height),new Vector3(customFlipRect.x, 0, LevelView.current.gameArea.height));
				Debug.DrawLine(new Vector3(customFlipRect.x+customFlipRect.width, 0, -LevelView.current.gameArea.height),new Vector3(customFlipRect.x+customFlipRect.width, 0, LevelView.current.gameArea.height));
			}
			EdgeBounceDetectionCustom();
		}
		else{
			EdgeBounceDetection(JaltatoRetro.LevelView.current.gameArea);
		}
	}
	
	
	protected void EdgeBounceDetection(Rect rect) {
		
		// Turns only when the ship is past an edge and still heading out, so a ship outside for
		// several checks is not flipped back and forth.
		if(myTransform.position.x < rect.x && formation.shipView.horizontalDirection == -1){
			formation.shipView.ChangeDirection(1);
			
			_edgeBounce = 0.8f;
			_bounceFromRight = true;
		}
		
		if(myTransform.position.x > rect.x + rect.width && formation.shipView.horizontalDirection == 1){
			formation.shipView.ChangeDirection(-1);
			
			_edgeBounce = -0.8f;
			_bounceFromLeft = true;
		}
	}
	
	public void BounceDirection(){
		if(formation.shipView.horizontalDirection < 0){
			formation.shipView.ChangeDirection(1);
			
			_edgeBounce = 0.8f;
			_bounceFromRight = true;
		}
		else{
			formation.shipView.ChangeDirection(-1);
			
			_edgeBounce = -0.8f;
			_bounceFromLeft = true;
		}
	}
	
	/// <summary>
	/// Runs only when the bounce timer fires, yet each call subtracts one frame's deltaTime. The
	/// 0.8 hold therefore lasts a number of calls rather than seconds, about 40 calls at deltaTime
	/// 0.02. When it ends, the subclass hook fires and the wave rectangle is cleared.
	/// </summary>
	protected void EdgeBounceUpdate(){
		if(_bounceFromRight){
			if(_edgeBounce < 0){
				_edgeBounce = 0;
				_bounceFromRight = false;
				
				onChangeDirection();
				
				formation.wave.customFlipRect = new Rect(0,0,0,0);
			}
			else{
				_edgeBounce -= Time.deltaTime;
				formation.shipView.horizontalDirection = 1;
			}
			
			return;
		}
		
		if(_bounceFromLeft){
			if(_edgeBounce > 0){
				_edgeBounce = 0;
				_bounceFromLeft = false;
				
				onChangeDirection();
				
				formation.wave.customFlipRect = new Rect(0,0,0,0);
			}
			else{
				_edgeBounce += Time.deltaTime;
				formation.shipView.horizontalDirection = -1;
			}
			return;
		}
	}
	
	/// <summary>
	/// A crossing turns every ship in the wave and calls each one's mover hook, so each ship object
	/// needs a FormationScript with a mover. Clearing the rectangle makes later checks use the
	/// game-area edges until it is set again.
	/// </summary>
	public void EdgeBounceDetectionCustom() {
		
		Rect rect = formation.wave.customFlipRect;
		
		if(myTransform.position.x < rect.x && formation.shipView.horizontalDirection == -1){
			
			foreach(JaltatoRetro.GenericViewShip viewShip in formation.wave.shipViews){
				viewShip.ChangeDirection(1);
				
				viewShip.shipGameObject.GetComponent<FormationScript>().mover.onChangeDirection();
			}
			
			formation.wave.customFlipRect = new Rect(0,0,0,0);
		}
		
		if(myTransform.position.x > rect.x + rect.width && formation.shipView.horizontalDirection == 1){
			foreach(JaltatoRetro.GenericViewShip viewShip in formation.wave.shipViews){
				viewShip.ChangeDirection(-1);
				viewShip.shipGameObject.GetComponent<FormationScript>().mover.onChangeDirection();
			}
			
			formation.wave.customFlipRect = new Rect(0,0,0,0);
		}
	}
	
	public virtual void onChangeDirection(){
		
	}
	
	protected void InitializeDodger(){
		if(formation != null){
			// A check frequency of 0, the default, turns dodging off entirely, including the clamp
			// in Update. DodgeForce is stored in _dodgeSpeed.
			_dodgeCheckFrequency = formation.attributes.GetFloat("DodgeCheckFrequency",0);
			_dodgeRayDistance = formation.attributes.GetFloat("DodgeRayDistance",10);
			_dodgeRaySize = formation.attributes.GetFloat("DodgeRaySize",2);
			_dodgeDrag = formation.attributes.GetFloat("DodgeDrag",2);
			_dodgeSpeed = formation.attributes.GetFloat("DodgeForce",10);
		}
	}
	
	
	protected float _edgeBounce = 1;
	
	protected void UpdateDodger(){
		
		if(_dodgeCheckFrequency <= 0){
			return;	
		}
		
		
		_dodgeVector = Vector3.Lerp(_dodgeVector, Vector3.zero, _dodgeDrag*Time.deltaTime);
		
		_deceleration = Vector3.Lerp(_deceleration, Vector3.zero, 0.5f*Time.deltaTime);
		
		Vector3 moveVector = (myTransform.position - _lastPosition).normalized * _dodgeRayDistance;
		
		_lastPosition = myTransform.position;
		
		
		
		_checkTime += Time.deltaTime;
		
		if(_checkTime > _dodgeCheckFrequency){
			_checkTime = 0;
			if(_dodgeVector.magnitude < 0.8f){
				
				float originalRayZOffset = 0;
				
				float shortestOriginalDist = CheckRay(moveVector, originalRayZOffset);

				if(shortestOriginalDist < _dodgeRayDistance){
					
					for(int i=0; i<7; i++){
						
						// Gives offsets 0, -1, 1, -2, 2, -3, 3 for i = 0 to 6, so the probes
						// alternate sides and widen; multiplied by 200 they reach z offsets of
						// ±600.
						originalRayZOffset += (i%2*2-1)* i* -1;
						
						float frac = originalRayZOffset*200;
						
						float distToRight = CheckRay(moveVector, frac);
						
						if(distToRight > _dodgeRayDistance){
							
							Vector3 theOneTrueDodgeVector = new Vector3(moveVector.x*_dodgeRayDistance, 0, frac);
							_dodgeVector = new Vector3(-moveVector.x/10, 0, theOneTrueDodgeVector.normalized.z*5) * Time.deltaTime;
							
							_dodgeFlag = true;
							
							return;
						}
						
					}
					
					_deceleration.x -= 0.1f * formation.shipView.horizontalDirection * Time.deltaTime;
				}
			}
		}
	}
	
	protected float _dodgeRayDistance = 10;
	protected float _dodgeRaySize = 5;
	
	protected float _dodgeDrag = 2;
	protected float _dodgeSpeed = 10;
	
	

	/// <summary>
	/// Casts three parallel rays toward (moveVector.x*_dodgeRayDistance, 0, zOffset) and returns
	/// the shortest hit distance, or 1000 when no ray hits. With zOffset 0 along the facing
	/// direction, the angle is 0, sin 0 and cos 1, so the rays start at z offsets -_dodgeRaySize, 0
	/// and +_dodgeRaySize.
	/// </summary>
	protected float CheckRay(Vector3 moveVector, float zOffset){
		
		float minDist = 1000;
		float dist = minDist;
		
		int i0 = -1;
		int i1 = 2;
		
		
		float xMove = moveVector.x*_dodgeRayDistance;
		Vector3 targetVector = new Vector3(xMove, 0, zOffset);
		Vector2 target = new Vector2(xMove, zOffset).normalized;
		
		double deltaAngle = Vector2.Angle(Vector3.right*formation.shipView.horizontalDirection, target)*Mathf.Deg2Rad;
		
		double cos = Mathf.Cos((float)deltaAngle);
		double sin = Mathf.Sin((float)deltaAngle);
		
		//for multiple rays
		for(int i = i0; i < i1; i++){
			float deltaZ = i* _dodgeRaySize + ((float)deltaAngle)*2;
			
			Vector3 point = myTransform.position + new Vector3((float)sin*deltaZ*Mathf.Sign(zOffset) , 0, (float)cos*deltaZ );
			
			if(JaltatoRetroGame.DEBUG){
				Debug.DrawRay(point, targetVector, red);
			}
			
			Ray ray = new Ray(point, targetVector);
			
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit, targetVector.magnitude)){
				dist = hit.distance;	
				minDist = Mathf.Min(minDist, dist);
			}
		}
		
		if(minDist > _dodgeRayDistance && JaltatoRetroGame.DEBUG){
			Debug.DrawRay(myTransform.position, targetVector.normalized * _dodgeRayDistance, green);
		}
		
		return minDist;
	}
	
	protected Vector3 _lastPosition;
	
	protected Vector3 _dodgeVector ;
	protected Vector3 _deceleration;
	
	protected float _dodgeCheckFrequency = 0;
	
	protected float _checkTime = 0;
	
	protected bool _dodgeFlag;
	protected bool _extraFlag;
	
	protected Vector3 _lastPos;
	protected Vector3 _speedVector;
	
	public Vector2 SpeedVector{
		get{ return new Vector2(_speedVector.x, _speedVector.z); }
	}
	
	protected Vector3 _extraVector = Vector3.zero;
	
	/// <summary>
	/// Unity compares Vector3 values approximately, so the exponentially decaying vectors
	/// eventually equal zero and their flags clear.
	/// </summary>
	public void LateUpdate () {
		
		if(myTransform == null){
			return;	
		}
		
		Vector3 original = myTransform.position;
		
		Vector3 pos = original;
		
		Vector3 zero = Vector3.zero;
		
		if(_dodgeFlag){	
			
			if(_dodgeVector == zero){
				_dodgeFlag = false;
			}
			
			pos += new Vector3(_dodgeVector.x, 0, _dodgeVector.z*2) + _deceleration;
		}
		
		if(_extraFlag){	
			
			if(_extraVector == zero){
				_extraFlag = false;
			}
			else{
				pos += _extraVector;
				_extraVector = Vector3.Lerp(_extraVector, zero, Time.deltaTime);
			}
		}
		
		_speedVector = pos - _lastPos;
		
		
		if(pos != original){
			myTransform.position = pos;
		}
		
		
		_lastPos = pos;
	}
	
	public virtual void ExtraForce(Vector3 extraForce){
		
		if(formation != null){
			// A Mass attribute above 1000 ignores external forces. Otherwise the force is clamped
			// to length 1, so (3,0,4) becomes (0.6,0,0.8), and it replaces any force still
			// decaying.
			if(formation.shipView.logic.attributes.GetAttribute("Mass").floatValue > 1000){
				return;	
			}
		}
		
		extraForce = Vector3.ClampMagnitude(extraForce, 1);
		
		_extraVector = extraForce;
		_extraFlag = true;
	}
}
