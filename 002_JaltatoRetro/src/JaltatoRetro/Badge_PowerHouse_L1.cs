namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player picked up X power ups. It is in the easy to get category.
	/// </summary>
	public class Badge_PowerHouse_L1 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_PowerHouse_L1()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of power ups that were picked by the player in the level
			// This is the count of power ups picked. Tiers split at 20, 30 and 40, each range
			// half-open, so exactly 30 is in the next tier.
			float fPowerUPsPicked = JaltatoRetroStats.Self.GetLevelStat("PlayerPowerUPsPicked").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fPowerUPsPicked >= 20f && fPowerUPsPicked < 30f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// Picking up 25 power ups earns 250.
			return 250f;
		}
	}
}
