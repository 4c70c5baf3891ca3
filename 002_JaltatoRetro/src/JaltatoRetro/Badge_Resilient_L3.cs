namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player got hit at least 40 times except when absorbing a bullet. It is in the hard to get category.
	/// </summary>
	public class Badge_Resilient_L3 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Resilient_L3()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of absorbed bullets and total hits
			// This is the same stat the Absorber badges read. Here it is subtracted, so that
			// absorbed bullets do not count as real hits.
			float fAbsorbedBullets = JaltatoRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
			// For example, 55 hits with 10 absorbed gives 45 real hits, which passes. 45 hits with
			// 10 absorbed gives 35 real hits, which fails.
			float fHitCount = JaltatoRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue;
			//We substract the absorbed bullets from the total
			float fRealHits = fHitCount - fAbsorbedBullets;
			//We check to determine if it surpasses the required amount to earn the badge
			return fRealHits >= 40f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// This badge has a single tier, so 1000 is added once when real hits reach 40 or more.
			return 1000f;
		}
	}
}
