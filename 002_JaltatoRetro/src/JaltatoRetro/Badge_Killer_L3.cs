namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player killed X enemies. It is in the hard to get category.
	/// </summary>
	public class Badge_Killer_L3 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Killer_L3()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of kills that the player did in the level
			// This tier is unbounded. A count below 150 earns no Killer bonus.
			float fKillsCount = JaltatoRetroStats.Self.GetLevelStat("PlayerKills").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fKillsCount >= 450f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A count of 450 or more adds 2000 once.
			return 2000f;
		}
	}
}
