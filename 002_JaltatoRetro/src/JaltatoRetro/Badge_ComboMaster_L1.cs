namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player achieved a multiplier of X. It is in the easy to get category.
	/// </summary>
	public class Badge_ComboMaster_L1 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_ComboMaster_L1()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the maximum multiplier achieved by the player
			// This reads the highest multiplier in the level, not the final one. Tier ranges are 5
			// to 7, 7 to 14 and 14 upward, each half-open.
			float fMaxKillMultiplier = JaltatoRetroStats.Self.GetLevelStat("PlayerMaxKillMultiplier").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fMaxKillMultiplier >= 5f && fMaxKillMultiplier < 7f;
		}

		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A peak multiplier of 6 earns 250. Exactly 7 goes to the next tier instead.
			return 250f;
		}
	}
}
