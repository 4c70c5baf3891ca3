namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player made a smooth dodgy dance with the bullets. It is in the easy to get category.
	/// </summary>
	public class Badge_MinorDodgyDancer_L1 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_MinorDodgyDancer_L1()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We get first hit time by the player since the level started
			// A higher value is better here, since it means a later first hit. Tiers split at 60,
			// 120 and 280, with each range half-open.
			float fHitTime = JaltatoRetroStats.Self.GetLevelStat("PlayerFirstHitTime").floatValue;
			//We check to determine if the hit time played an important role on the player's dodging skill
			return fHitTime >= 60f && fHitTime < 120f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A first hit at 90 earns 1000. A first hit before 60 earns no MinorDodgyDancer bonus.
			return 1000f;
		}
	}
}
