/*
 * Places one ship inside a wave's formation and hands it to a mover component chosen by name. If
 * SetTargetPosition has given no target, Start lays the ship out from template parameters, picks
 * its direction and mover, and positions it. Otherwise that setup is left to Update; in both cases
 * Start then applies the random scale. Update eases a ship toward its target, counts it in the
 * wave on arrival, and adds the mover once every ship of the wave has arrived. Subclasses supply
 * the formation offset through GetMyPosition and GetPositionLookUp.
 */
using UnityEngine;

using JaltatoRetro;

public class FormationScript : ShipScript, IAttributable
{
	
	public FormationDef def;
	public int index;
	
	/// <summary>
	/// Number of ships in the wave, or 10 when there is no wave.
	/// </summary>
	public int maxIndex{
		get{
			if (wave!=null)
				return wave.shipViews.Count;
			else
				return 10;
		}
	}
	
	/// <summary>
	/// Stored on the ship view, so changes made here are seen by the view and by the movers.
	/// </summary>
	public int horizontalDirection{
		get{
			return shipView.horizontalDirection;
		}
		set{
			shipView.horizontalDirection = value;
		}
	}
		
	public CPUMover mover;
	public WaveView wave;
	public AttributesGroupLogic attributes;
	public RailView lastRail;
	
	public string movement = string.Empty;
	public Vector3 verticalOffset;
	public Vector3 chunkOffset = Vector3.zero;
	
	public const string LINEAR_LEFT = "LinearLeft";
	
	public bool scaleHealth;
	
	public float scale = 1.0f;
	
	public virtual void SetUpFormation(){
		// The vertical position is applied as an offset on z.
		verticalOffset = new Vector3(0,0,float.Parse(GetTemplateParam("VerticalPosition","0")));
		
		float scaleMin = float.Parse(GetTemplateParam("ScaleMin","1"));
		float scaleMax = float.Parse(GetTemplateParam("ScaleMax","1"));
		
		// Scale is drawn once between ScaleMin and ScaleMax, both 1 by default.
		scale = Random.Range(scaleMin,scaleMax);
		scaleHealth = GetTemplateParam("ScaleHealth","false")=="true";
	}
	
	public Transform myTransform;
	
	public override void Start(){	
		base.Start();
		
		myTransform = gameObject.transform;
		// A zero target means no blend was requested, so the ship sets itself up at once.
		if (_targetPosition == Vector3.zero){
			SetUpFormation();
			
			
			if (!string.IsNullOrEmpty(def.ForceDirection))
				horizontalDirection = (int)(float.Parse(def.ForceDirection));

			AddMover();
			
			// Placement needs a mover because subclasses add the mover's start offset.
			if(mover != null && def.ForcePosition && !shipView.logic.shipDef.ignoreFormationStartPosition){
				myTransform.localPosition = GetMyPosition();
				if (chunkOffset != Vector3.zero)
				{
					// With a chunk offset the ship shifts left by RightEdgeX minus the chunk's x;
					// with the right edge at 50 and a chunk x of 20, it moves 30 to the left.
					myTransform.position = new Vector3(myTransform.position.x - (LevelView.current.RightEdgeX - chunkOffset.x),
					                                   myTransform.position.y,
					                                   myTransform.position.z);
				}
			}
			
			// Without a forced direction the ship heads toward the player: +1 when the player is
			// to its right.
			if (string.IsNullOrEmpty(def.ForceDirection) && PlayerViewShip.current.shipGameObject!=null )
				horizontalDirection = (int)Mathf.Sign(PlayerViewShip.current.shipGameObject.transform.position.x - myTransform.position.x);
		}
		
		// Scale multiplies the existing scale and applies on either path.
		myTransform.localScale *= scale;
		
		if (scaleHealth)
		{
				shipView.logic.health *=scale;
				float oldMax = shipView.logic.attributes.GetAttribute("Health").def.maxFloatValue;
				// The health maximum is raised when the scaled health exceeds it, and is never
				// lowered.
				shipView.logic.attributes.GetAttribute("Health").def.maxFloatValue = Mathf.Max(shipView.logic.health, oldMax);
				shipView.logic.attributes.GetAttribute("Mass").floatValue *= scale;
				shipView.logic.attributes.GetAttribute("PointsOnDestroy").floatValue *= scale;
		}
		
	}
	
	protected void AddMover(){
		// Destroy takes effect at the end of the frame, so the old mover still exists for the rest
		// of this one.
		Destroy(gameObject.GetComponent<CPUMover>());
		// The mover type is chosen by name, as "CPUMover_" plus movement. An unknown name leaves
		// mover null, and the error is logged.
		mover = gameObject.AddComponent("CPUMover_" + movement) as CPUMover;
		if (mover == null){
			Trace.LogError("Check 'Movement' attribute in <Formation>");
			return;
		}
			
		// The mover's Start runs later, before its first Update, so formation is already set when
		// the mover reads attributes.
		mover.formation = this;
	}
		
	public int numberOfShipReachedFormation;
	
	protected Vector3 _targetPosition = Vector3.zero;
	protected float _blendTime = 2;
	protected float _lerpTime = 0;
	
	public override void Update(){
		base.Update();
			
		if (JaltatoRetroGame.current.paused)
			return;
			
		if (_targetPosition!=Vector3.zero){
			_lerpTime += Time.deltaTime;
			// The blend factor grows with elapsed time: with blendTime 2 and 0.02 s frames it is
			// 0.01 after one second, so the approach speeds up.
			myTransform.position = Vector3.Lerp(myTransform.position,_targetPosition,_lerpTime/_blendTime * Time.deltaTime);
				// Within 0.1 units the ship counts as arrived and stops blending.
				if((_targetPosition-myTransform.position).magnitude<0.1f){
					wave.numberOfShipReachedFormation++;
					_targetPosition = Vector3.zero;
				}
				
		}
		
		// The mover is added only once every ship of the wave has arrived.
		if ((wave.numberOfShipReachedFormation >= wave.shipViews.Count) && mover == null){
			AddMover();
		}
		
		
	}
	
	public override void OnDisable(){
		Destroy(mover);
	}
	
	
	public void SetUpAttributes(){
		attributes = AttributesGroupLogic.CreateFromDef(def.attributes);
		
		
		// Wave overrides replace attribute values, each string parsed as a float.
		if ( wave.logic.formationAttributesOverride!=null){
		foreach (string  key in wave.logic.formationAttributesOverride.Keys) {
			float t = float.Parse( wave.logic.formationAttributesOverride[key]);
			attributes.GetAttribute(key).floatValue = t;
		}
		}
		
	}
	
	public virtual Vector3 GetMyPosition(){
		return Vector3.zero;
	}
	
	public virtual Vector3 GetPositionLookUp(){
		return Vector3.zero;
	}
	
	public void SetTargetPosition(Vector3 headPosition, float blendTime){
		_blendTime = blendTime;
		// The target is the head position plus this ship's formation offset.
		_targetPosition = headPosition + GetPositionLookUp();
	}
	
	public string GetTemplateParam(string paramKey, string defaultValue){
		// Missing keys fall back to the caller's default.
		if (wave.logic.TemplateParams.ContainsKey(paramKey))
			return wave.logic.TemplateParams[paramKey];
	
		return defaultValue;
	}
	
	public void SyncTemplateParams(){
		wave.logic.myTemplateParams = def.TemplateParamsString;
		wave.logic.ResetTemplateParamsByID();
	}

}
