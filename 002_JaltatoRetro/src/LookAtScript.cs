/*
 * Turns its game object toward a named target for a set time, then reports completion. Start
 * fetches the event manager and fills in the default event source and name. Update looks the
 * target up by name until it is found and eases the rotation toward it. After duration seconds it
 * writes the end event and removes the script.
 */
using UnityEngine;

public class LookAtScript : ShipScript 
{
	private const string DEFAULT_END_EVENT_NAME = "LOOKAT_ENDED";

	public string target_gameObjectName = string.Empty;
	public GameObject target_gameObject;
	public float rotationSpeed = 1f;
	public float duration = 1f;
	
	public object end_event_source;				
	public string end_event_name;
	
	private telvaTro.Events.IEventManager _eventManager;
	
	protected float _time;
	
	public override void Start()
	{
		_eventManager = ApplicationManager.Services.Get<telvaTro.Events.IEventManager>() as telvaTro.Events.IEventManager;
		
		if( end_event_source == null ) end_event_source = shipView.logic;
		
		if( string.IsNullOrEmpty(end_event_name) ) end_event_name = DEFAULT_END_EVENT_NAME;
	}

	public override void Update()
	{
		if( JaltatoRetro.JaltatoRetroGame.current.paused ) return;
		
		// Time accumulates from the first unpaused frame, including frames spent searching for the
		// target, so a target found late gets less turning time.
		_time += Time.deltaTime;
		
		if( target_gameObject == null ) 
		{
			// Returns right after the lookup, so turning starts the frame after the target is
			// found; if the target is never found, the end event never fires.
			target_gameObject = GameObject.Find( target_gameObjectName );
			return;
		}

		var targetRotation = Quaternion.LookRotation(target_gameObject.transform.position - transform.position);
		// Lerp by rotationSpeed × deltaTime covers that fraction of the remaining angle each
		// frame, so the object need not be facing the target when duration runs out.
		gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
		
		if( _time > duration )
		{
			DispatchEnd_AndDestroy();
		}
	}
	
	protected void DispatchEnd_AndDestroy ()
	{
		_eventManager.WriteEvent(end_event_source, end_event_name );
		Destroy(this);
	}
}
