/*
 * Wasp variant of the player ship, with all behavior inherited unchanged.
 */
namespace JaltatoRetro
{
	public class PlayerLogicShip_Wasp : PlayerLogicShip
	{	
		public PlayerLogicShip_Wasp()
		{
		}
	}

}
