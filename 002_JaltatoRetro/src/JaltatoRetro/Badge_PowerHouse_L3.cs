namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player picked up X power ups. It is in the hard to get category.
	/// </summary>
	public class Badge_PowerHouse_L3 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_PowerHouse_L3()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of power ups that were picked by the player in the level
			// This tier is unbounded. Fewer than 20 power ups earns no PowerHouse bonus.
			float fPowerUPsPicked = JaltatoRetroStats.Self.GetLevelStat("PlayerPowerUPsPicked").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fPowerUPsPicked >= 40f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// Picking up 40 or more power ups adds 1000 once.
			return 1000f;
		}
	}
}
