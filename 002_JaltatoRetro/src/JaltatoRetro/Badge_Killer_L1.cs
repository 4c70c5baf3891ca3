namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player killed X enemies. It is in the easy to get category.
	/// </summary>
	public class Badge_Killer_L1 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Killer_L1()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of kills that the player did in the level
			// This is the level's kill count. The tiers split at 150, 300 and 450, each range
			// half-open, so exactly 300 is not in this tier.
			float fKillsCount = JaltatoRetroStats.Self.GetLevelStat("PlayerKills").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fKillsCount >= 150f && fKillsCount < 300f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A count of 200 kills earns 500.
			return 500f;
		}
	}
}
