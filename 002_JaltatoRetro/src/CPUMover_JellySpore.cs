/*
 * Uses the harmonic wave movement but adds a recoil near the player's ship. Within a safe distance
 * (3 units, or 10 while the player has shields) the ship turns toward the player, backs away and
 * attaches particles. The recoil continues for up to about one second after the ship leaves that
 * range. When there is no player ship, it uses the plain wave movement.
 */
using UnityEngine;

/// <summary>
/// CPUMover_JellySpore uses a formative sine wave to move the ship and approches the players position
/// </summary>
public class CPUMover_JellySpore : CPUMover_Harmonic
{
	protected Transform _playerTransform;
	/// <summary>
	/// Seconds of recoil left. It is set to 1 inside the safe distance and counted down by
	/// deltaTime outside it, and it also scales the backing speed.
	/// </summary>
	protected float _bounce;
	
	/**********************************************************/
	protected override void Move()
	{
        if (JaltatoRetro.PlayerViewShip.current.shipGameObject == null)
        {
            base.Move();
            return;
        }

		_playerTransform = JaltatoRetro.PlayerViewShip.current.shipGameObject.transform;
		float distance = (_playerTransform.position - gameObject.transform.position).magnitude;
		float safeDistance = 3f;
		
		if(JaltatoRetro.PlayerViewShip.current.HasShields()) safeDistance = 10;
		
		if(distance < safeDistance ) 
		{
			_bounce = 1;
			MoveBackAndDoParticles();
		}
		else if(_bounce > 0)
		{
			MoveBackAndDoParticles();
			_bounce -= Time.deltaTime;
		}
		else
		{
			base.Move();
		}
	}
	
	/// <summary>
	/// Relies on _playerTransform, which Move sets before each call.
	/// </summary>
	public void MoveBackAndDoParticles()
	{
		Quaternion lookRotation = Quaternion.LookRotation(_playerTransform.position - gameObject.transform.position);
		gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation,lookRotation,Time.deltaTime*10);
		// Moves along negative local z; after the turn toward the player, this carries the ship
		// away from the player. With speed 20 and _bounce at 1 this is 30 units per second,
		// falling to 20 as _bounce reaches 0.
		gameObject.transform.Translate(0,0, -(formation.shipView.logic.speed*1f+10*_bounce)*Time.deltaTime, Space.Self);
		
		// particles
		GameObject fx = JaltatoRetro.ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("Particles01");
		// A particle object is attached on every recoil frame. It is centred on the ship and given
		// an AutoDestroyScript lasting 0.9 seconds.
		fx.transform.parent = gameObject.transform;
		fx.transform.localPosition = Vector3.zero;
		fx.AddComponent<AutoDestroyScript>().duration = .9f;
	}
}
