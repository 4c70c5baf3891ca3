/*
 * Mule variant of the player ship, with all behavior inherited unchanged.
 */
namespace JaltatoRetro
{
	public class PlayerLogicShip_Mule : PlayerLogicShip
	{	
		public PlayerLogicShip_Mule()
		{
		}
	}

}
