namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player charged X batteries. It is in the hard to get category.
	/// </summary>
	public class Badge_Overload_L3 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Overload_L3()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of batteries that the player has charged in the level
			// This tier is unbounded. Fewer than 4 charged batteries earns no Overload bonus.
			float fBombsCharged = JaltatoRetroStats.Self.GetLevelStat("PlayerBombsCharged").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBombsCharged >= 16f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// Charging 16 or more batteries adds 1500 once.
			return 1500f;
		}
	}
}
