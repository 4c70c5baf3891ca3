using UnityEngine;

namespace JaltatoRetro
{
/// <summary>
/// CPUMover_NULLC4B is used when the ship has been initiated by script. Any other script must move the ship
/// </summary>
public class CPUMover_NULLC4B : CPUMover
{
	/// <summary>
	/// This mover never moves the ship itself and ignores every extra force.
	/// </summary>
	public override void Update ()
	{		
	}
	
	public override Vector3 GetStartOffset()
	{
		return new Vector3(JaltatoRetro.LevelView.current.RightEdgeX , 0 , 0);
	}
	
	/// <summary>
	/// Extras the force ignored
	/// </summary>
	/// <param name="extraForce">Extra force.</param>
	public override void ExtraForce(Vector3 extraForce)
	{
	}
}
}
