/*
 * Base for parts attached to a ship. AddToShip registers the part in the ship's component lists
 * and records the owner. RemoveFromShip unregisters it, logging rather than throwing on failure,
 * and leaves parentShip set.
 */
using UnityEngine;

namespace JaltatoRetro	
{
	public class ShipLogicComponent : IJaltatoRetroLogic, IShipLogicComponent
	{
		//--------------
		// protected populated when added to a ship
		//--------------
		public GenericLogicShip parentShip;
		//--------------
		// public methods
		//--------------
		public virtual void AddToShip(GenericLogicShip ship)
		{
			ship.AddComponent(this);
			parentShip = ship;

		}
		public virtual void RemoveFromShip(GenericLogicShip ship)
		{
			try
			{
				ship.RemoveComponent(this);
			}
			catch(System.Exception e)
			{
				Trace.LogError("can't remove " + this + " from " + ship + ": " + e);
			}
		}

	}		
}
