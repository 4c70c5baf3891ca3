/*
 * Plays a named animation on its game object and, once nothing is playing, writes an end event and
 * removes itself. Start fills in the default event source and name and starts the clip. Update
 * polls the animation only while the game is unpaused.
 */
using UnityEngine;

public class PlayAnimScript : ShipScript 
{
	private const string DEFAULT_END_EVENT_NAME = "ANIMATION_ENDED";
	public string animationName;
	
	public object end_event_source;				
	public string end_event_name;
	
	private telvaTro.Events.IEventManager _eventManager;

	public override void Start ()
	{
		_eventManager = ApplicationManager.Services.Get<telvaTro.Events.IEventManager>() as telvaTro.Events.IEventManager;

		if( end_event_source == null ) end_event_source = shipView.logic;
		
		if( string.IsNullOrEmpty(end_event_name) ) end_event_name = DEFAULT_END_EVENT_NAME;

		animation.Play(animationName);
	}
	
	public override void Update ()
	{
		if( JaltatoRetro.JaltatoRetroGame.current.paused ) return;
		
		// Ends on the first unpaused frame with nothing playing, so a clip that fails to start
		// ends the script at once.
		if( ! animation.isPlaying ) DispatchEnd_AndDestroy();
	}

	protected void DispatchEnd_AndDestroy ()
	{
		_eventManager.WriteEvent(end_event_source, end_event_name );
		Destroy(this);
	}
}
