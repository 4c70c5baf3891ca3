namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player killed by "absorbing" a bullet and firing it back. It is in the hard to get category.
	/// </summary>
	public class Badge_Absorber_L3 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Absorber_L3()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of absorbed bullets
			// There is no upper bound, so any count from 90 up passes. Keep 90 equal to the second
			// tier's upper limit, or a gap or overlap opens.
			float fAbsorbedBullets = JaltatoRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fAbsorbedBullets >= 90f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A count of 90 earns 3000 here and nothing from the lower tiers.
			return 3000f;
		}
	}
}
