namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player made a smooth dodgy dance with the bullets. It is in the hard to get category.
	/// </summary>
	public class Badge_MinorDodgyDancer_L3 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_MinorDodgyDancer_L3()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We get first hit time by the player since the level started
			// This tier is unbounded, so any first hit time of 280 or more passes, however large
			// that value becomes.
			float fHitTime = JaltatoRetroStats.Self.GetLevelStat("PlayerFirstHitTime").floatValue;
			//We check to determine if the hit time played an important role on the player's dodging skill
			return fHitTime >= 280f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A first hit at 280 or later adds 4000, the largest flat bonus among these badges.
			return 4000f;
		}
	}
}
