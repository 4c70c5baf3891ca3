namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player made a smooth dodgy dance with the bullets. It is in the medium to get category.
	/// </summary>
	public class Badge_MinorDodgyDancer_L2 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_MinorDodgyDancer_L2()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We get first hit time by the player since the level started
			// The limit 120 matches the first tier's upper limit and 280 the third tier's start,
			// so a given time matches only one tier.
			float fHitTime = JaltatoRetroStats.Self.GetLevelStat("PlayerFirstHitTime").floatValue;
			//We check to determine if the hit time played an important role on the player's dodging skill
			return fHitTime >= 120f && fHitTime < 280f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A first hit at 200 earns 2000.
			return 2000f;
		}
	}
}
