/*
 * Base state for ship views; Initialize stores the parent as a GenericLogicShip, and a non-null
 * parent of another type makes the cast throw.
 */
using UnityEngine;
using telvaTro.States;
using telvaTro.Factories;

namespace JaltatoRetro
{
	public class ShipViewState : StateScriptableObjectState
	{
		protected GenericLogicShip _parentShipLogic;
		
		#region implemented abstract members of State
		
		public override void Initialize ()
		{
			base.Initialize ();
			
			_parentShipLogic = (GenericLogicShip)Parent;
			
		}
		#endregion
	}
}
