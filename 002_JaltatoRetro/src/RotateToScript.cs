/*
 * Turns the ship to the given pitch, yaw and roll (degrees, as text from a script) over duration
 * seconds, then writes the end event and removes itself.
 */
using UnityEngine;

public class RotateToScript : ShipScript
{
	private const string DEFAULT_END_EVENT_NAME = "ROTATETO_ENDED";

	public string pitchString = "0";
	public string yawString = "0";
	public string rollString = "0";
	public float duration = 1f;

	private telvaTro.Events.IEventManager _eventManager;
	private Quaternion _from;
	private Quaternion _to;
	private float _time;

	public override void Start()
	{
		_eventManager = ApplicationManager.Services.Get<telvaTro.Events.IEventManager>() as telvaTro.Events.IEventManager;
		_from = gameObject.transform.rotation;
		_to = Quaternion.Euler(float.Parse(pitchString), float.Parse(yawString), float.Parse(rollString));
	}

	public override void Update()
	{
		if( JaltatoRetro.JaltatoRetroGame.current.paused ) return;

		_time += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(_time / duration) : 1f;
		gameObject.transform.rotation = Quaternion.Slerp(_from, _to, t);

		if( t >= 1f )
		{
			_eventManager.WriteEvent(shipView.logic, DEFAULT_END_EVENT_NAME);
			Destroy(this);
		}
	}
}
