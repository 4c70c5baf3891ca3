namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player fired X bullets in the level. It is in the easy to get category.
	/// </summary>
	public class Badge_Gunner_L1 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Gunner_L1()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of bullets that were fired by the player in the level
			// This stat counts shots fired, including misses. The tiers split at 1500, 4000 and
			// 8000, and each range is half-open.
			float fBulletsFired = JaltatoRetroStats.Self.GetLevelStat("PlayerBulletsFired").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBulletsFired >= 1500f && fBulletsFired < 4000f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// Firing 2000 bullets earns 250. Exactly 4000 moves the player to the next tier.
			return 250f;
		}
	}
}
