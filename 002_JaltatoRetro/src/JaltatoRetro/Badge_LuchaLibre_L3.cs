namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player killed X enemies by using its hurting box. It is in the hard to get category.
	/// </summary>
	public class Badge_LuchaLibre_L3 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_LuchaLibre_L3()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of enemies that was killed by using player's hurting box
			// This tier is unbounded. A count below 5 earns no LuchaLibre bonus.
			float fBodyKills = JaltatoRetroStats.Self.GetLevelStat("PlayerBodyKills").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBodyKills >= 20f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A count of 20 or more body kills adds 2000 once.
			return 2000f;
		}
	}
}
