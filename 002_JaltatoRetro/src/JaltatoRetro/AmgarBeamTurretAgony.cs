/*
 * Ship view state that only defers to ShipViewState, with Initialize and Update calling the base
 * versions.
 */
using UnityEngine;
using telvaTro.States;

namespace JaltatoRetro
{
	public class AmgarBeamTurretAgony : ShipViewState
	{
			
		#region implemented abstract members of State
		
		public override void Initialize ()
		{
			base.Initialize ();
		}
		
		public override void Update ()
		{
			base.Update ();
		}

		#endregion
	}
}
