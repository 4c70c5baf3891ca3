namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player charged X batteries. It is in the medium to get category.
	/// </summary>
	public class Badge_Overload_L2 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Overload_L2()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of batteries that the player has charged in the level
			// The limits 10 and 16 must match the neighbouring tiers' limits to keep the tiers
			// from overlapping.
			float fBombsCharged = JaltatoRetroStats.Self.GetLevelStat("PlayerBombsCharged").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBombsCharged >= 10f && fBombsCharged < 16f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// Charging 12 batteries earns 1000.
			return 1000f;
		}
	}
}
