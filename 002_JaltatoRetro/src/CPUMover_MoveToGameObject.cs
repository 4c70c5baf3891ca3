/*
 * Flies a ship straight at its speed to a slot transform inside another ship's object, then
 * parents the ship to that slot and keeps it there. Start, and each Move while no slot is held,
 * find the parent object by a name from the formation's template parameters, taking the nearest
 * ship if several match. The ship then claims the first object whose name starts with the
 * placeholder name by renaming it "fullSlot", and OnDisable restores that name. On each frame
 * without a slot it writes "WAITINGSLOT" to the wave's logic. It writes "DOCK" once on arrival.
 */
using UnityEngine;

/// <summary>
/// CPUMover_MoveToGameObject is a simple movement AI that moves a ship to a new destination, be aware that the ship is not using any local referential !! 
/// </summary>
public class CPUMover_MoveToGameObject : CPUMover
{
	public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);
	
	protected GameObject _parentGameObject;
	protected Transform _targetTransform;
	
	/// <summary>
	/// Name of the claimed slot before it was renamed; OnDisable restores it.
	/// </summary>
	protected string _originalTargetSlotName;
	/// <summary>
	/// Set once the ship is parented to its slot.
	/// </summary>
	protected bool _reached;
	protected float _estimatedDuration;
	
	protected float time;
	
	/**********************************************************/
	public override void Start () 
	{
		gameObject.transform.rotation = (formation.horizontalDirection == 1 ) ? ROTATION_RIGHT : ROTATION_LEFT;
		
		base.Start();
		
		FindAFreeSlot();
	}
	
	/**********************************************************/
	protected void FindAFreeSlot()
	{
		// The parent is looked up only until it is found, then cached.
		if(_parentGameObject == null)
		{		
			string parentName = formation.GetTemplateParam("ParentGameObjectName",string.Empty);
			
			if(string.IsNullOrEmpty(parentName))
			{
				// An empty parameter triggers one sync of the template parameters and a second
				// lookup.
				formation.SyncTemplateParams();
				parentName = formation.GetTemplateParam("ParentGameObjectName",string.Empty);
			}
			
			if(parentName != string.Empty)
				_parentGameObject = FindParent(parentName);
		}	
		
		// With no parent yet, Move retries on later frames.
		if(_parentGameObject == null)return;
		
		string placeholderName = formation.GetTemplateParam("PlaceHolderName",string.Empty);		
		// Stays null when no object under the parent has a name starting with the placeholder
		// name.
		_targetTransform = Find(_parentGameObject.transform, placeholderName);
	}
	
	/**********************************************************/
	public void OnDisable()
	{
		// Restoring the name lets another search with the same prefix claim the slot again.
		if(_targetTransform != null)
			_targetTransform.gameObject.name = _originalTargetSlotName;
	}
	
	/**********************************************************/
	protected Transform Find(Transform parent,string name)
	{
		// Depth-first: an object is checked before its children, and children are checked in
		// order. The first match is renamed at once, and an empty name matches the parent itself.
		if(parent.gameObject.name.StartsWith(name))
		{
			_originalTargetSlotName = parent.gameObject.name;
			parent.gameObject.name = "fullSlot";
			return parent;
		}

		for(int i=0;i< parent.GetChildCount();i++)
		{
			Transform t = Find(parent.GetChild(i),name);
			if(t != null) return t;
		}
		
		return null;
	}
	
	/**********************************************************/
	protected GameObject FindParent(string parentName)
	{
		System.Collections.Generic.List<JaltatoRetro.GenericViewShip> viewShips = JaltatoRetro.LevelView.current.GetShipsHavingGameObjectWithName(parentName);		
		
		// No matching ship returns null, and exactly one returns it without any distance check.
		if(viewShips.Count == 0)return null;
		if(viewShips.Count == 1)return viewShips[0].shipGameObject;
		
		float minDist = float.MaxValue;
		GameObject result = viewShips[0].shipGameObject;
		
		foreach (JaltatoRetro.GenericViewShip viewShip in viewShips) 
		{
			// Squared distances keep the same order as real distances without a square root.
			// Distances 3 and 4 compare as 9 and 16, and a tie keeps the earlier ship.
			float dist = (viewShip.myTransform.position - transform.position).sqrMagnitude;
		
			if(dist < minDist)
			{
				minDist = dist;
				result = viewShip.shipGameObject;
			}
		}
		
		return result;
	}
	
	/**********************************************************/
	public override void Update()
	{
        if (JaltatoRetro.JaltatoRetroGame.current.paused) return;

		base.Update();
		Move();
	}
	
	/**********************************************************/
	protected virtual void Move()
	{
		if(_targetTransform == null)
		{
			// Retries the search each frame. If it still fails, it writes "WAITINGSLOT" and skips
			// movement for that frame.
			FindAFreeSlot();
			
			if(_targetTransform == null)
			{				
				telvaTro.Events.IEventManager events = ApplicationManager.Services.Get<telvaTro.Events.IEventManager>() as telvaTro.Events.IEventManager;
				events.WriteEvent(formation.wave.logic, "WAITINGSLOT");
			}
			return;
		}
		
		if(_targetTransform != null)
		{
			if(!_reached)
			{
				Vector3 dir = Vector3.zero;
				// Once the ship is parented to the slot, no step is taken.
				if(gameObject.transform.parent != _targetTransform)
				{
					// The step is capped at speed times deltaTime and at the remaining distance,
					// so it never passes the slot.
					dir = Vector3.ClampMagnitude(_targetTransform.position - gameObject.transform.position, formation.shipView.logic.speed*Time.deltaTime);
				}
				gameObject.transform.position += dir;
				
				Vector3 distV = gameObject.transform.position - _targetTransform.transform.position;
				// Within 0.1 units the ship is parented to the slot, so it follows the slot's ship
				// from then on.
				if(distV.magnitude < .1f)
				{
					gameObject.transform.parent = _targetTransform;					
					telvaTro.Events.IEventManager events = ApplicationManager.Services.Get<telvaTro.Events.IEventManager>() as telvaTro.Events.IEventManager;
					events.WriteEvent(formation.wave.logic, "DOCK");					
					_reached = true;
				}
			}
			else
			{
				// After docking, local position is pinned to zero every frame, so the ship sits
				// exactly on the slot.
				gameObject.transform.localPosition = Vector3.zero;
			}
		}

	}
	
	public override Vector3 GetStartOffset()
	{
		return new Vector3(JaltatoRetro.LevelView.current.RightEdgeX , 0 , 0);
	}
}
