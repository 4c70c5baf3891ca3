namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player fired X bullets in the level. It is in the hard to get category.
	/// </summary>
	public class Badge_Gunner_L3 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Gunner_L3()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of bullets that were fired by the player in the level
			// This tier has no upper bound. A count below 1500 earns no Gunner bonus at all.
			float fBulletsFired = JaltatoRetroStats.Self.GetLevelStat("PlayerBulletsFired").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBulletsFired >= 8000f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// Firing 8000 bullets or more adds 1000 once.
			return 1000f;
		}
	}
}
