namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player killed X enemies by using its hurting box. It is in the medium to get category.
	/// </summary>
	public class Badge_LuchaLibre_L2 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_LuchaLibre_L2()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of enemies that was killed by using player's hurting box
			// The limit 10 matches the first tier's upper limit and 20 the third tier's start, so
			// no count can match two LuchaLibre tiers.
			float fBodyKills = JaltatoRetroStats.Self.GetLevelStat("PlayerBodyKills").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBodyKills >= 10f && fBodyKills < 20f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A count of 15 body kills earns 1000.
			return 1000f;
		}
	}
}
