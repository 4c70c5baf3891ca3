namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player picked up X power ups. It is in the medium to get category.
	/// </summary>
	public class Badge_PowerHouse_L2 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_PowerHouse_L2()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of power ups that were picked by the player in the level
			// The limits 30 and 40 must match the neighbouring tiers' limits so each count falls
			// in one tier.
			float fPowerUPsPicked = JaltatoRetroStats.Self.GetLevelStat("PlayerPowerUPsPicked").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fPowerUPsPicked >= 30f && fPowerUPsPicked < 40f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// Picking up 35 power ups earns 500.
			return 500f;
		}
	}
}
