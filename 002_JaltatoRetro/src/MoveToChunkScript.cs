/*
 * Moves its game object toward a point offset from a level chunk and reports arrival. Start
 * resolves the chunk position plus the offsets once and fills in the default event source and
 * name. Update steps toward that point at target_speed. Once within one unit of it, Update writes
 * the end event and removes the script.
 */
using UnityEngine;
using JaltatoRetro;

public class MoveToChunkScript : ShipScript 
{
	private const string DEFAULT_END_EVENT_NAME = "MOVETO_ENDED";

	public string target_chunkID;
	public float target_chunkID_offsetX = 0f;
	public float target_chunkID_offsetY = 0f;
	public float target_chunkID_depth = 0f;

	public float originalSpeed = 0f;
	public float target_speed = 0f;

	public object end_event_source;				
	public string end_event_name;

	private Vector3 _targetPosition;

	private telvaTro.Events.IEventManager _eventManager;
	
	public override void Start()
	{
		_eventManager = ApplicationManager.Services.Get<telvaTro.Events.IEventManager>() as telvaTro.Events.IEventManager;
		
		// The offsets map X to world x, Y to world z and depth to world y; offsetX 2, offsetY 3
		// and depth 0 target the chunk position plus (2, 0, 3).
		_targetPosition = LevelView.current.GetChunkPositionByID(target_chunkID) + new Vector3(target_chunkID_offsetX, target_chunkID_depth, target_chunkID_offsetY);

		if( end_event_source == null ) end_event_source = shipView.logic;
		
		if( string.IsNullOrEmpty(end_event_name) ) end_event_name = DEFAULT_END_EVENT_NAME;
	}

	public override void Update()
	{
		if( JaltatoRetro.JaltatoRetroGame.current.paused ) return;

		// Vector from the current position to the target.
		var target = -(gameObject.transform.position - _targetPosition);

		// With depth 0 the vertical gap is ignored, so both the step and the arrival test use only
		// x and z.
		if( target_chunkID_depth == 0 )
			target.y = 0;

		// If target_speed is left at 0 the object never moves, and the script ends only if it
		// started within one unit of the target.
		gameObject.transform.position += Vector3.ClampMagnitude(target.normalized * target_speed * Time.deltaTime, target.magnitude);

		// Finishes within 1 unit; each step is limited to the remaining distance so it never
		// passes the target.
		if( target.magnitude < 1)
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
