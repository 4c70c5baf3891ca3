namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player killed by "absorbing" a bullet and firing it back. It is in the easy to get category.
	/// </summary>
	public class Badge_Absorber_L1 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Absorber_L1()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of absorbed bullets
			// The range is half-open: 20 up to 49.999 counts here, and exactly 50 belongs to the
			// next tier. So for one stat value at most one Absorber tier passes.
			float fAbsorbedBullets = JaltatoRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fAbsorbedBullets >= 20f && fAbsorbedBullets < 50f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// This flat bonus is added only when Check passes. For example, 35 absorbed bullets
			// earns 1000.
			return 1000f;
		}
	}
}
