namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player killed X enemies by using its hurting box. It is in the easy to get category.
	/// </summary>
	public class Badge_LuchaLibre_L1 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_LuchaLibre_L1()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of enemies that was killed by using player's hurting box
			// This counts kills made with the player's hurting box. The tiers split at 5, 10 and
			// 20, and a value of exactly 10 belongs to the next tier.
			float fBodyKills = JaltatoRetroStats.Self.GetLevelStat("PlayerBodyKills").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBodyKills >= 5f && fBodyKills < 10f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A count of 7 body kills earns 500.
			return 500f;
		}
	}
}
