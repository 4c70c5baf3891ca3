namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player achieved a multiplier of X. It is in the hard to get category.
	/// </summary>
	public class Badge_ComboMaster_L3 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_ComboMaster_L3()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the maximum multiplier achieved by the player
			// The upper tier is unbounded, so any peak of 14 or more passes. A peak below 5 earns
			// no ComboMaster bonus.
			float fMaxKillMultiplier = JaltatoRetroStats.Self.GetLevelStat("PlayerMaxKillMultiplier").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fMaxKillMultiplier >= 14f;
		}

		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A peak of 14 or more adds 1000 once to the score.
			return 1000f;
		}
	}
}
