namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player killed by "absorbing" a bullet and firing it back. It is in the medium to get category.
	/// </summary>
	public class Badge_Absorber_L2 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Absorber_L2()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of absorbed bullets
			// This tier starts at exactly 50, where the first tier stops, and ends below 90. That
			// leaves no gap and no overlap between tiers.
			float fAbsorbedBullets = JaltatoRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fAbsorbedBullets >= 50f && fAbsorbedBullets < 90f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// This is double the first tier's bonus. A value of 50 earns 2000 here and nothing
			// from the first tier.
			return 2000f;
		}
	}
}
