namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player killed X enemies. It is in the medium to get category.
	/// </summary>
	public class Badge_Killer_L2 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Killer_L2()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of kills that the player did in the level
			// The limits 300 and 450 must match the neighbouring tiers' limits to keep them from
			// overlapping.
			float fKillsCount = JaltatoRetroStats.Self.GetLevelStat("PlayerKills").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fKillsCount >= 300f && fKillsCount < 450f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A count of 400 kills earns 1000 from this tier only.
			return 1000f;
		}
	}
}
