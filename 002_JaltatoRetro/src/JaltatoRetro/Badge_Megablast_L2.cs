namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player killed X enemies using batteries or drilling batteries. It is in the medium to get category.
	/// </summary>
	public class Badge_Megablast_L2 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Megablast_L2()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of kills the player did using batteries
			// The range of 30 up to 60 must share its limits with the neighbouring tiers so each
			// count matches exactly one.
			float fBombsKills = JaltatoRetroStats.Self.GetLevelStat("PlayerBombsKills").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBombsKills >= 30f && fBombsKills < 60f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A count of 45 bomb kills earns 750, a step of 250 between this tier and the one
			// below.
			return 750f;
		}
	}
}
