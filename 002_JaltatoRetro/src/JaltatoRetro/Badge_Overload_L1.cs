namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player charged X batteries. It is in the easy to get category.
	/// </summary>
	public class Badge_Overload_L1 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Overload_L1()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of batteries that the player has charged in the level
			// This is the count of batteries charged. Tiers split at 4, 10 and 16, each range
			// half-open, so exactly 10 is in the next tier.
			float fBombsCharged = JaltatoRetroStats.Self.GetLevelStat("PlayerBombsCharged").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBombsCharged >= 4f && fBombsCharged < 10f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// Charging 6 batteries earns 500.
			return 500f;
		}
	}
}
