/*
 * Logic component that can be attached to and detached from a GenericLogicShip.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public interface IShipLogicComponent : IJaltatoRetroLogic
	{
		void AddToShip(GenericLogicShip ship);
		
		void RemoveFromShip(GenericLogicShip ship);
	}
}
