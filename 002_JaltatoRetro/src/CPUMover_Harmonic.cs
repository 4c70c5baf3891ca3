/*
 * Moves a ship along x at its formation speed on each unpaused frame, while z follows a sine wave
 * around the z it started at. Each formation index shifts the wave's phase, so a line of ships
 * forms a ripple instead of moving in step. Start reads frequency, amplitude and phase from the
 * formation attributes and records the start position. Update runs Move before the base Update,
 * unlike the other movers. The amplitude grows from zero toward its target, so the wave fades in.
 */
using UnityEngine;

/// <summary>
/// CPUMover_Harmonic uses a formative sine wave to move the ship
/// </summary>
public class CPUMover_Harmonic : CPUMover
{
	public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);
	
	protected Vector3 _originalPosition;
	
	/// <summary>
	/// Starts at zero and is eased toward _targetAmplitude at the end of each Move.
	/// </summary>
	protected float _amplitude;
	protected float _frequency				= 1f;
	protected float _targetAmplitude		= 30f;
	protected float _phase					= 30f;
	
	/**********************************************************/
	public override void Start () 
	{
		base.Start();
		
		_frequency = formation.attributes.GetFloat("Frequency", 1f);
		_targetAmplitude = formation.attributes.GetFloat("Amplitude", 30f );
		_phase = formation.attributes.GetFloat("Phase", 30f );
		
		_originalPosition = gameObject.transform.position;
	}
	/**********************************************************/
	public override void Update()
	{
        if (JaltatoRetro.JaltatoRetroGame.current.paused) return;

		Move();
		base.Update();
	}
	
	/**********************************************************/
	protected virtual void Move()
	{
		float xMovement = formation.shipView.logic.speed*Time.deltaTime*formation.horizontalDirection;
		float angularFrequency = 2 * Mathf.PI * _frequency;
		// Phase is in degrees per formation index and is converted to radians. For example, phase
		// 30 at index 2 gives 60 degrees, about 1.047 rad, so each ship lags the one before it by
		// 30 degrees.
		float _angularPhase = 0.017453292f * _phase * formation.index;//Mathf.Deg2Rad...
		float yOffset = Mathf.Sin(Time.time * angularFrequency - _angularPhase) * _amplitude;
		
		// z is set from _originalPosition.z each frame rather than added to, so the wave cannot
		// drift. x is accumulated and y is kept.
		gameObject.transform.position = new Vector3(gameObject.transform.position.x + xMovement, gameObject.transform.position.y, _originalPosition.z + yOffset);
		gameObject.transform.rotation = (formation.horizontalDirection == 1 ) ? ROTATION_RIGHT : ROTATION_LEFT;
		
		formation.shipView.ChangeDirection(formation.horizontalDirection);
		// Each frame closes a tenth of the remaining gap. Toward a target of 30 this gives 3, then
		// 5.7, then 8.13, so how fast it grows depends on the frame rate.
		_amplitude += (_targetAmplitude-_amplitude)/10f;
	}
	
	public override Vector3 GetStartOffset()
	{
		return new Vector3(JaltatoRetro.LevelView.current.RightEdgeX , 0 , 0);
	}
}
