namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player achieved a multiplier of X. It is in the medium to get category.
	/// </summary>
	public class Badge_ComboMaster_L2 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_ComboMaster_L2()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the maximum multiplier achieved by the player
			// The multiplier is a float, so a peak such as 13.9 still matches this tier, while 14
			// moves to the third tier.
			float fMaxKillMultiplier = JaltatoRetroStats.Self.GetLevelStat("PlayerMaxKillMultiplier").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fMaxKillMultiplier >= 7f && fMaxKillMultiplier < 14f;
		}

		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A peak multiplier of 10 earns 500. This tier and the others never both pass for one
			// value.
			return 500f;
		}
	}
}
