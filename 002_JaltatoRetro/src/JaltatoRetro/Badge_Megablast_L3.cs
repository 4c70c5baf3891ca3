namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player killed X enemies using batteries or drilling batteries. It is in the hard to get category.
	/// </summary>
	public class Badge_Megablast_L3 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Megablast_L3()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of kills the player did using batteries
			// This tier has no upper bound. A count below 15 earns no Megablast bonus.
			float fBombsKills = JaltatoRetroStats.Self.GetLevelStat("PlayerBombsKills").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBombsKills >= 60f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A count of 60 or more bomb kills adds 1000 once.
			return 1000f;
		}
	}
}
