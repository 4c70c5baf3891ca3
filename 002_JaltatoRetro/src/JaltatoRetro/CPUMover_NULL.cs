using UnityEngine;

namespace JaltatoRetro
{
/// <summary>
/// CPUMover_NULL is used when the ship has been initiated by script. Any other script must move the ship
/// </summary>
public class CPUMover_NULL : CPUMover
{
	/// <summary>
	/// The ship is not moved here, and pause is not checked, since another script moves it.
	/// </summary>
	public override void Update ()
	{
		
	}
	
	public override Vector3 GetStartOffset()
	{
		return new Vector3(JaltatoRetro.LevelView.current.RightEdgeX , 0 , 0);
	}
	
	/// <summary>
	/// Extras the force ignored if fixed on game object
	/// </summary>
	/// <param name="extraForce">Extra force.</param>
	public override void ExtraForce(Vector3 extraForce)
	{
		// Ships fixed on a game object ignore extra forces; every other formation passes them to
		// the base mover.
		if(formation is FormationScript_FixedOnGameObject)
			return;
		
		base.ExtraForce(extraForce);
	}
}
}
