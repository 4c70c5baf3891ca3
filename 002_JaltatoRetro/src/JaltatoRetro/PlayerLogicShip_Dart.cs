/*
 * Dart variant of the player ship, with all behavior inherited unchanged.
 */
namespace JaltatoRetro
{
	public class PlayerLogicShip_Dart : PlayerLogicShip
	{	
		public PlayerLogicShip_Dart()
		{
		}
	}

}
