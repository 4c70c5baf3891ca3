namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player killed X enemies using batteries or drilling batteries. It is in the easy to get category.
	/// </summary>
	public class Badge_Megablast_L1 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Megablast_L1()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of kills the player did using batteries
			// This reads the bomb kill stat. The tiers split at 15, 30 and 60, each range
			// half-open, so a count of exactly 30 belongs to the next tier.
			float fBombsKills = JaltatoRetroStats.Self.GetLevelStat("PlayerBombsKills").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBombsKills >= 15f && fBombsKills < 30f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A count of 20 bomb kills earns 500.
			return 500f;
		}
	}
}
